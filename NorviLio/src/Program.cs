using System;
using System.Windows.Forms;
using DmtxLib;

namespace NorviLio
{
    public static class Program
    {
        /// <summary>
        /// One argument, a label file: prints its type and code. Otherwise opens the settings
        /// window; with TYPE MODEL JOBCODE FILE, once it is closed, writes the job's label at
        /// the DPI set there.
        /// </summary>
        [STAThread]
        static int Main(string[] args)
        {
            try
            {
                ClassDatamatrixImg img;
                if (args.Length == 1)
                {
                    img = FuncDmtx.ReadDatamatrix(args[0]);
                }
                else
                {
                    SettingsForm settings = new SettingsForm();
                    Application.Run(settings);
                    if (args.Length != 4)
                    {
                        return 0;
                    }
                    img = FuncDmtx.CreateDatamatrixImage(args[0], (int)settings.nudDpi.Value, new ClassDatamatrixParams(args[2]), Convert.ToInt32(args[1]), args[3]);
                }
                Console.WriteLine(img.TypeStr + " " + img.Code);
                return 0;
            }
            catch (Exception Ex)
            {
                Console.WriteLine(Ex.Message);
                return 1;
            }
        }
    }
}
