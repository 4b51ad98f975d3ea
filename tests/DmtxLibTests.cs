/*
 * Tests for DmtxLib, covering how a job code is cut down for each machine model, what a written
 * label file contains, how a label file is read back, and how a job code is split into fields.
 * Label tests write to a temporary file with FuncDmtx.CreateDatamatrixImage and read it back with
 * FuncDmtx.ReadDatamatrix.
 */
using System;
using System.IO;
using DmtxLib;
using Xunit;

namespace Tests
{
    public class DmtxLibTests
    {
        const string JobCode = "Fcut01.plt,L3,D120,M300,T1,N5";

        /// <summary>
        /// Model 0 keeps the whole job code, model 1 keeps only the F field, and model 2 keeps the
        /// F and D fields.
        /// </summary>
        [Theory]
        [InlineData(0, "Fcut01.plt,L3,D120,M300,T1,N5")]
        [InlineData(1, "Fcut01.plt")]
        [InlineData(2, "Fcut01.plt,D120")]
        public void CodeForEachMachineModel(int model, string expected)
        {
            ClassDatamatrixImg img = FuncDmtx.CreateDatamatrixImage("DATAMATRIX", 600, new ClassDatamatrixParams(JobCode), model);
            Assert.Equal(expected, img.Code);
        }

        [Theory]
        [InlineData("DATAMATRIX")]
        [InlineData("QR CODE")]
        public void LabelIsWrittenAtTheDeviceSizeAndReadBack(string type)
        {
            string file = Path.GetTempFileName();
            FuncDmtx.CreateDatamatrixImage(type, 600, new ClassDatamatrixParams(JobCode), FuncDmtx.TAURUS_MODEL, file);
            string svg = File.ReadAllText(file);
            // These exact attribute strings are expected at 600 DPI for TAURUS_MODEL with either
            // label type, so any change to label sizing breaks them.
            Assert.Contains("transform=\"scale(0.618)\"", svg);
            Assert.Contains("width=\"186\"", svg);
            ClassDatamatrixImg img = FuncDmtx.ReadDatamatrix(file);
            Assert.Equal(type, img.TypeStr);
            Assert.Equal(JobCode, img.Code);
        }

        [Fact]
        public void ReadingALabel()
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "<svg></svg>");
            // A file with no desc element fails with a plain Exception whose message is "Empty
            // code".
            Exception e = Assert.Throws<Exception>(() => FuncDmtx.ReadDatamatrix(file));
            Assert.Equal("Empty code", e.Message);

            // The line break after the desc tag is not part of the code, and a file that gives no
            // type reads back as DATAMATRIX.
            File.WriteAllText(file, "<desc>\r\nFcut01.plt</desc>");
            ClassDatamatrixImg img = FuncDmtx.ReadDatamatrix(file);
            Assert.Equal("DATAMATRIX", img.TypeStr);
            Assert.Equal("Fcut01.plt", img.Code);
        }

        [Fact]
        public void JobCodeIsParsedIntoItsFields()
        {
            // Each field's first letter is its key and is dropped from its value: X9 is ignored,
            // and the later D140 replaces D120.
            ClassDatamatrixParams p = new ClassDatamatrixParams("Fcut01.plt,L3,D120,M300,T1,N5,X9,D140");
            Assert.Equal(new[] { "cut01.plt", "3", "140", "300", "1", "5" }, new[] { p.CutFile.Value, p.LaserParameters.Value, p.Step.Value, p.MediaWidth.Value, p.WorkingMode.Value, p.CopiesToDo.Value });

            // SetParams changes only the fields it names, so CutFile keeps its value.
            p.SetParams("N7");
            Assert.Equal("cut01.plt", p.CutFile.Value);
            Assert.Equal("7", p.CopiesToDo.Value);

            // An empty field between two commas is expected to throw IndexOutOfRangeException.
            Assert.Throws<IndexOutOfRangeException>(() => new ClassDatamatrixParams("Fcut01.plt,,D120"));
        }
    }
}
