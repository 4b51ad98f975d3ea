/*
 * Holds the fields of a Data Matrix payload and parses them from a comma-separated string. Each
 * field is a Parameter that pairs a one-letter code with a text value. ClassDatamatrixParams owns
 * six of these and fills them through SetParams. ClassDatamatrixImg keeps a type name, the raw
 * code, and the parameters parsed from that code.
 */
using System;
using System.Collections.Generic;

namespace DmtxLib

{ 
    #region Datamatrix classes

    public class Parameter
    { 
        /// <summary>
        /// Prefix letter that opens this field's segment in the code string; SetParams matches it
        /// against each segment's first character.
        /// </summary>
        public char Code;
        public string Value;
        
        public Parameter(char code, string value)
        {
            Code = code;
            Value = value;
        }

    }


    public class ClassDatamatrixParams
    {
        public Parameter CutFile;       // Datamatrix Code Parameters //
        public Parameter LaserParameters;
        public Parameter Step;
        public Parameter MediaWidth;
        public Parameter WorkingMode;
        public Parameter CopiesToDo;

        /// <summary>
        /// All values start empty, so any field missing from a later parsed string stays empty.
        /// </summary>
        public ClassDatamatrixParams()
        {                        

            CutFile = new Parameter ( 'F', "");
            LaserParameters = new Parameter( 'L', "");
            Step = new Parameter('D', "");
            MediaWidth = new Parameter('M', "");
            WorkingMode = new Parameter('T', "");
            CopiesToDo = new Parameter('N', "");

        }

        public ClassDatamatrixParams(string f_DatamatrixCode)
        {
            CutFile = new Parameter('F', "");       // Datamatrix Code Parameters //
            LaserParameters = new Parameter('L', "");
            Step = new Parameter('D', "");
            MediaWidth = new Parameter('M', "");
            WorkingMode = new Parameter('T', "");
            CopiesToDo = new Parameter('N', "");
            
            SetParams(f_DatamatrixCode);

        }

        /// <summary>
        /// Splits on commas and treats each segment's first character as the field code and the
        /// rest as the value, so "F12,D5" sets CutFile to "12" and Step to "5". A segment with an
        /// unknown code is ignored, and a repeated code keeps its last value. An empty segment,
        /// such as one left by a trailing comma, makes item[0] throw IndexOutOfRangeException.
        /// </summary>
        public void SetParams(string f_DatamatrixCode)

        {

            char[] sep = { ',' };
            string[] words = f_DatamatrixCode.Split(sep);


            foreach (var item in words)
            {
                char tipo = item[0];
                string valore = item.Remove(0, 1);

                if (tipo == CutFile.Code)
                { CutFile.Value = valore; }
                else if (tipo == LaserParameters.Code)
                { LaserParameters.Value = valore; }
                else if (tipo == Step.Code)
                { Step.Value = valore; }
                else if (tipo == MediaWidth.Code)
                { MediaWidth.Value = valore; }
                else if (tipo == WorkingMode.Code)
                { WorkingMode.Value = valore; }
                else if (tipo == CopiesToDo.Code)
                { CopiesToDo.Value = valore; }
            }
        }

    }


    public class ClassDatamatrixImg
    {
        public string TypeStr;
        public string Code;
        /// <summary>
        /// Built by parsing the code passed to the two-argument constructor; the parameterless
        /// constructor leaves Code null and every value empty.
        /// </summary>
        private ClassDatamatrixParams Params;
        

        public ClassDatamatrixImg()
        {
            TypeStr = "DATAMATRIX";
            Params = new ClassDatamatrixParams();
            
        }

        public ClassDatamatrixImg(string f_type, string f_code)
        {
            TypeStr = f_type;
            Code = f_code;
            Params = new ClassDatamatrixParams(f_code);            

        }

    }


    #endregion

}
