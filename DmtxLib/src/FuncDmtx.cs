/*
 * Builds a code string from Data Matrix parameters according to the machine model, optionally
 * renders it with ZXing.Net as a QR code or a square Data Matrix SVG, and reads that string back
 * from such a file. CreateDatamatrixImage rescales the rendered rectangles and rebuilds the SVG
 * around a symbol whose desc element holds the escaped type_code text. ReadDatamatrix finds that
 * desc element and splits its text back into type and code. The reader expects the line break the
 * writer adds after every '>', so both sides must change together. Failures are rethrown as a
 * plain Exception that carries the original type name and message.
 */
using System;
using System.IO;
using ZXing;
using ZXing.Datamatrix;
using ZXing.Datamatrix.Encoder;
using ZXing.Rendering;
using ZXing.QrCode;

namespace DmtxLib
{
    public class FuncDmtx
    {
        /// <summary>
        /// Model selectors for CreateDatamatrixImage; any other value leaves the code string empty.
        /// </summary>
        public static int TAURUS_MODEL = 0;
        public static int GEMINI_MODEL = 1;
        public static int CUTTING_MANAGER_MODEL = 2;
        
        public static ClassDatamatrixImg CreateDatamatrixImage(string f_code_type, int f_DeviceDpi, ClassDatamatrixParams f_datamatrix_params, int f_machine_model)
        {
            // Passing an empty file name skips rendering, so this overload only builds the code
            // string and returns it parsed.
            return CreateDatamatrixImage(f_code_type, f_DeviceDpi, f_datamatrix_params, f_machine_model, string.Empty);
        }


        public static ClassDatamatrixImg CreateDatamatrixImage(string f_code_type, int f_DeviceDpi, ClassDatamatrixParams f_datamatrix_params, int f_machine_model, string f_FileName)
        {
            try
            {                
                string f_code = "";

                // Taurus gets all six fields in fixed order, for example "F12,L3,D5,M210,T1,N2";
                // Gemini gets only the cut file, and the cutting manager gets the cut file and the
                // step.
                if (f_machine_model == TAURUS_MODEL)
                {
                    f_code = f_datamatrix_params.CutFile.Code + f_datamatrix_params.CutFile.Value + "," + f_datamatrix_params.LaserParameters.Code + f_datamatrix_params.LaserParameters.Value + "," + f_datamatrix_params.Step.Code + f_datamatrix_params.Step.Value + "," + f_datamatrix_params.MediaWidth.Code + f_datamatrix_params.MediaWidth.Value + "," + f_datamatrix_params.WorkingMode.Code + f_datamatrix_params.WorkingMode.Value + "," + f_datamatrix_params.CopiesToDo.Code + f_datamatrix_params.CopiesToDo.Value;
                }
                else if (f_machine_model == GEMINI_MODEL)
                {
                    f_code = f_datamatrix_params.CutFile.Code + f_datamatrix_params.CutFile.Value;
                }
                else if (f_machine_model == CUTTING_MANAGER_MODEL)
                {
                    f_code = f_datamatrix_params.CutFile.Code + f_datamatrix_params.CutFile.Value + "," + f_datamatrix_params.Step.Code + f_datamatrix_params.Step.Value;
                }
                
                //datamatrix write
                if (f_FileName != string.Empty)
                {
                

                  BarcodeWriterSvg writer = new BarcodeWriterSvg();
                  SvgRenderer.SvgImage svgImage;
                
                  // Only the exact string "QR CODE" selects QR; any other type, including
                  // "DATAMATRIX", renders a square Data Matrix.
                  if (f_code_type == "QR CODE")
                  {
                    writer.Options = new QrCodeEncodingOptions
                    {
                        Margin = 0,
                        CharacterSet = "UTF-8",
                        Width = 300,
                        Height = 300
                    };

                    writer.Format = BarcodeFormat.QR_CODE;
                    svgImage = writer.Write(f_code);
                 }
                  else
                  {
                    writer.Options = new DatamatrixEncodingOptions
                    {
                      SymbolShape = SymbolShapeHint.FORCE_SQUARE,
                      Width = 300,
                      Height = 300
                    };
                    writer.Format = BarcodeFormat.DATA_MATRIX;
                    svgImage = writer.Write(f_code); 
                }

                 // Adapt Size
                 string content = svgImage.Content;
                 // Takes the first number after "viewBox=\"0 0 " that follows the "<svg" tag,
                 // which is the symbol's width in SVG units.
                 int indicePartenzaSVG = content.IndexOf("<svg");
                 string search_string = "viewBox=\"0 0 ";
                 int viewbox_indice_start = (content.IndexOf(search_string, indicePartenzaSVG) + search_string.Length);
                 int indici_separazione = content.IndexOf(" ", viewbox_indice_start);

                 int dmtx_length = Convert.ToInt32(content.Substring(viewbox_indice_start, indici_separazione - viewbox_indice_start));
                 // Calc True Size // dot in mm                                  

                 double Unit = dmtx_length*25.4/f_DeviceDpi;

                 // Unit is that width in mm at the device DPI, and Scaling shrinks it toward 10
                 // mm. With a width of 300 at 96 DPI, Unit is 79.375, 10/Unit rounds to 0.126, and
                 // multiplying by 0.786 gives 0.099036.
                 double Scaling = Math.Round((10 / Unit), 3); // Adapt to 10mm DImension
               Scaling *= 0.786; // Empiric Adjust

                 // The replace keeps a '.' decimal separator for SVG under cultures that format
                 // with a comma; the cut below keeps three digits after the point, so 0.099036
                 // becomes "0.099".
                 string ScaleStr = Scaling.ToString().Replace(',', '.');
                 int pto_pos = ScaleStr.IndexOf('.');

                   if ((ScaleStr.Length - pto_pos) > 4)  // Limit Digits to 4
                   {
                     ScaleStr = ScaleStr.Remove(pto_pos+4);
                   }

                  // Uses the unshortened Scaling: (int)(300 × 0.099036) + 1 = 30, which becomes
                  // the new width and height.
                  int new_dim = (int)(dmtx_length * Scaling) + 1;     // Il +1 per badformats (ad ogni tanto lascia un bordo di pixel neri)

                 string attrib_to_replace = "style=\"fill:#000000;fill-opacity:1;stroke:none\" transform=\"scale(" + ScaleStr+")\" ";
                  string rect_str = "<rect ";
                  // Every rect gets the black fill and the scale transform, so the modules shrink
                  // to fit the smaller width.
                  content = content.Replace(rect_str, rect_str + attrib_to_replace);

                // The code is stored in desc as type_code, escaped for XML, so ReadDatamatrix can
                // recover it from the file.
                string prev_str_add = "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"no\"?><!-- Created with ZXing.Net (http://zxingnet.codeplex.com/) --><!DOCTYPE svg PUBLIC \"-//W3C//DTD SVG 1.1//EN\" \"http://www.w3.org/Graphics/SVG/1.1/DTD/svg11.dtd\"><svg xmlns:svg=\"http://www.w3.org/2000/svg\" xmlns=\"http://www.w3.org/2000/svg\" xmlns:xlink=\"http://www.w3.org/1999/xlink\" version=\"1.0\" width=\"" + new_dim + "\" height=\"" + new_dim + "\" id=\"svg2\"><defs><symbol id=\"dmtx_0001\"><desc>" + System.Security.SecurityElement.Escape(f_code_type + "_" + f_code) + "</desc>";
                // Drops everything before the first rect, including ZXing's own svg opening tag,
                // and puts the new header with defs, symbol and desc in its place.
                int rect_indice = content.IndexOf(rect_str);
                content = content.Remove(0, rect_indice);
                content = content.Insert(0,prev_str_add);
                                
                int finale_indice = content.IndexOf("</svg>");

                // Closes the symbol and defs, then draws the symbol once through use, just before
                // the closing svg tag.
                content = content.Insert(finale_indice, "</symbol></defs><use xlink:href=\"#dmtx_0001\" x='0' y='0' style=\"fill:#000000;fill-opacity:1;stroke:none\" />");

                // ReadDatamatrix relies on this, since it searches for "<desc>" followed by CRLF.
                // The escaped desc text contains no '>', so the stored code is never split by
                // these breaks.
                content = content.Replace(">", ">\r\n"); // Utile x CUORE

                using (StreamWriter outputFile = new StreamWriter(f_FileName))
                {
                    outputFile.Write(content);
                    outputFile.Close();
                }


            }

            // Returned whether or not a file was written; its constructor parses f_code back into
            // parameters.
            return new ClassDatamatrixImg(f_code_type, f_code);
    }
    catch (Exception e)
    {
        throw new Exception("COULD NOT CREATE DATAMATRIX IMAGE: " + e.GetType() + "\r\n" + e.Message);
    }
}

public static ClassDatamatrixImg ReadDatamatrix(string f_file_path)
{
    try
    {
        string svg_text;
        using (StreamReader myReader = new StreamReader(f_file_path))
        {
            svg_text = myReader.ReadToEnd();
            myReader.Close();
        }

        // The marker includes the CRLF the writer adds after "<desc>", so the extracted text
        // starts right at the stored type.
        string senzaCaption = "<desc>\r\n";
        string caption = "</desc>";

        int indexStringSenzaCaption = svg_text.IndexOf(senzaCaption) + senzaCaption.Length;
        int indexStringCaption = svg_text.IndexOf(caption);

        // HtmlDecode reverses the escaping applied when writing, turning "&amp;" back into "&".
        string stringaFinale = System.Net.WebUtility.HtmlDecode(svg_text.Substring(indexStringSenzaCaption, indexStringCaption - indexStringSenzaCaption));


        // Only the first two '_' parts are used, so "QR CODE_F12,D5" yields type "QR CODE" and
        // code "F12,D5", and any text after a second underscore is dropped. With no underscore,
        // the whole text becomes the code and the type defaults to DATAMATRIX.
        string[] codici = stringaFinale.Split('_');
        string code_type = string.Empty;
        string code = string.Empty;

        if (codici.Length > 1)
        {
            code_type = codici[0];
            code = codici[1];
        }
        else
        {
            code_type = "DATAMATRIX";
            code = codici[0];
        }

        // An empty code, such as text ending in an underscore, is rejected instead of returned.
        if (code.Length > 0)
        {
            return new ClassDatamatrixImg(code_type, code);
        }
        else
        {
            throw new Exception("Empty code");
        }
    }
    catch (ArgumentOutOfRangeException)
    {
        // A missing "</desc>" makes IndexOf return -1, which gives Substring a negative length and
        // lands here, reported as an empty code.
        throw new Exception("Empty code");
    }
    catch (Exception e)
    {
        throw new Exception("DATAMATRIX READ FAILED: " + e.GetType() + "\r\n\r\n" + e.Message);
    }
}

}

    
}
