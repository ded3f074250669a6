// Stands in for the RunExperimentsDLL wrapper and the simulation host behind it, which are not to be had here.
using System;
using System.IO;
using System.Linq;
using System.Threading;

namespace RunExperimentsDLL
{
    public class RunExperment
    {
        public delegate void TickHandler(RunExperment re, EventArgs e);
        public event TickHandler asyncRunCompleted;
        public bool RunCompleted { get; private set; }
        public string Responses { get; private set; }
        private string _model;
        private string _experiment;
        private string[] _scenarios = new string[0];

        public string Load(string filePathName, string modelName, string experimentName)
        {
            if (!File.Exists(filePathName))
            {
                return "Project file not found: " + filePathName;
            }
            _model = modelName;
            _experiment = experimentName;
            return "Success";
        }

        public string SetControlValues(string scenarios)
        {
            _scenarios = scenarios.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            return _scenarios.Length > 0 ? "Success" : "No scenarios given";
        }

        public void RunSync()
        {
            Responses = string.Join(Environment.NewLine, _scenarios.Select((s, i) =>
                _model + "." + _experiment + " Scenario" + (i + 1) + ": " + string.Join(",", s.Split(',').Select(v => v.Trim()))));
            RunCompleted = true;
            asyncRunCompleted?.Invoke(this, EventArgs.Empty);
        }

        public string RunAsync()
        {
            new Thread(RunSync).Start();
            return "Success";
        }
    }
}
