/*
 * Runs the program end to end under xUnit: each test makes a fresh temp folder the current
 * directory, writes a SimioLink.txt holding the folder, the project file name and the
 * semicolon-separated scenarios, then runs the entry point or the asynchronous call and reads
 * SimioLink.txt back. The expected text follows from the stub simulation, which labels each
 * scenario's trimmed values ScenarioN.
 */
using System;
using System.IO;
using System.Threading;
using Xunit;

namespace RunExperimentDLLfromMatlab
{
    public class Tests
    {
        /// <summary>
        /// Makes a fresh working folder, with the project file if asked, and a SimioLink.txt for it.
        /// </summary>
        private static string Prepare(bool withProject, string scenarios)
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // The relative file names used below resolve against this folder, so each test works
            // on its own files.
            Environment.CurrentDirectory = folder;
            if (withProject)
            {
                // An empty file is enough, since the stub's Load only checks that the file exists.
                File.WriteAllText("Project.spfx", string.Empty);
            }
            File.WriteAllLines("SimioLink.txt", new[] { folder, "", "Project.spfx", "", scenarios });
            return folder;
        }

        private static void RunMain()
        {
            // Passing null as the argument array fits only an entry point without parameters.
            typeof(RunSimio).Assembly.EntryPoint.Invoke(null, null);
        }

        [Fact]
        public void MainLeavesTheResponsesOfEveryScenarioInSimioLink()
        {
            // Two scenarios give two output lines; for example, "3,4" becomes "Scenario2: 3,4".
            Prepare(true, "1,2;3,4");
            RunMain();
            string[] output = File.ReadAllLines("SimioLink.txt");
            Assert.Equal(2, output.Length);
            Assert.Contains("Scenario1: 1,2", output[0]);
            Assert.Contains("Scenario2: 3,4", output[1]);
        }

        [Fact]
        public void AsyncAppendsTheResponsesWhenTheRunEnds()
        {
            string folder = Prepare(true, "");
            File.WriteAllText("SimioLink.txt", string.Empty);
            new RunSimio().Async(Path.Combine(folder, "Project.spfx"), "5,6");
            string output = "";
            // Polls up to 100 times at 50 ms, about five seconds, and skips reads that fail while
            // the file is in use.
            for (int i = 0; i < 100 && !output.Contains(Environment.NewLine); i++)
            {
                Thread.Sleep(50);
                try { output = File.ReadAllText("SimioLink.txt"); } catch (IOException) { }
            }
            Assert.Contains("Scenario1: 5,6", output);
            Assert.Equal(new[] { "Success", "Success", "Success" }, File.ReadAllLines("C:/1/2.txt"));
        }

        [Theory]
        [InlineData(false, "1,2;3,4")]
        [InlineData(true, "")]
        public void MainRunsNothingWithoutAProjectOrScenarios(bool withProject, string scenarios)
        {
            Prepare(withProject, scenarios);
            RunMain();
            Assert.Equal(string.Empty, File.ReadAllText("SimioLink.txt"));
        }
    }
}
