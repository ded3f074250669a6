/*
 * Drives a RunExperment instance: Async and Sync both load "Model"/"Experiment1" from a model
 * file, apply the scenario control values, and start a run only when each step returns "Success".
 * The completion handler is subscribed in both paths and appends the run's responses to
 * SimioLink.txt once the run reports completion. Each call replaces the shared _runExperiment
 * field with a new instance.
 */
using System;
using System.IO;
using RunExperimentsDLL;

namespace RunExperimentDLLfromMatlab
{
    class RunSimio
    {
        /// <summary>
        /// Set by Async or Sync; the completion handler reads this field rather than its sender
        /// argument.
        /// </summary>
        private RunExperment _runExperiment;

        public void Async(string filePathName, string Scenarios)
        {
            string status = "";
            _runExperiment = new RunExperment();
            _runExperiment.asyncRunCompleted += new RunExperment.TickHandler(_runExperiment_asyncRunCompleted);
            status = _runExperiment.Load(filePathName, "Model", "Experiment1");

            if (status == "Success")
            {
                // Creates the log folder first so the appending StreamWriters below do not fail on
                // a missing directory.
                Directory.CreateDirectory(Path.GetDirectoryName(@"C:\1\2.txt"));
                using (StreamWriter outputFile = new StreamWriter(@"C:\1\2.txt", true))
                {
                    outputFile.WriteLine(status);
                }
                status = _runExperiment.SetControlValues(Scenarios);
                using (StreamWriter outputFile = new StreamWriter(@"C:\1\2.txt", true))
                {
                    outputFile.WriteLine(status);
                }
                if (status == "Success")
                {
                    using (StreamWriter outputFile = new StreamWriter(@"C:\1\2.txt", true))
                    {
                        outputFile.WriteLine(status);
                    }
                    status = _runExperiment.RunAsync();
                }

            }
        }
        private void _runExperiment_asyncRunCompleted(RunExperimentsDLL.RunExperment re, EventArgs e)
        {

            string status = "";
            if (_runExperiment != null)
            {
                // Only a completed run appends its Responses string as a new line to
                // SimioLink.txt.
                if (_runExperiment.RunCompleted)
                {
                    status = _runExperiment.Responses;
                    using (StreamWriter outputFile = new StreamWriter(@"SimioLink.txt", true))
                    {
                        outputFile.WriteLine(status);
                    }
                }
                else
                {
                    status = "Experiment Still Running";
                }
            }
        }


        public void Sync(string filePath, string fileName, string Scenarios)
        {
            // Joins the parts with a backslash, so "C:\models" and "m.spfx" give
            // "C:\models\m.spfx"; a trailing backslash on filePath would be doubled.
            string filePathName = filePath + @"\" + fileName;
            string status = "";
            _runExperiment = new RunExperment();
            _runExperiment.asyncRunCompleted += new RunExperment.TickHandler(_runExperiment_asyncRunCompleted);
            status = _runExperiment.Load(filePathName, "Model", "Experiment1");
            if (status == "Success")
            {
                status = _runExperiment.SetControlValues(Scenarios);
                if (status == "Success")
                {
                    _runExperiment.RunSync();
                }
            }
        }

    }


}
