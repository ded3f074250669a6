/*
 * Reads a folder, file name and scenario string from SimioLink.txt, empties that file, then passes
 * the three values to RunSimio.Sync.
 */
using System;
using System.Windows.Forms;
using RunExperimentsDLL;
using System.IO;
namespace RunExperimentDLLfromMatlab
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {

            string[] lines = System.IO.File.ReadAllLines("SimioLink.txt");
            System.IO.File.WriteAllText("SimioLink.txt", string.Empty);
            string foldername = lines[0];
            string filename = lines[2];
            string Scenarios = lines[4];

            RunSimio RS = new RunSimio();
            RS.Sync(foldername, filename, Scenarios);

        }
    }
}
