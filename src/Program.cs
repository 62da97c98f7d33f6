using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace OS2_Project
{
    public class ProcessClass
    {
        public int Index;
        public int Size;
    }
    /// <summary>
    /// A memory partition holding processes, with per-process colours kept in myRgbColor.
    /// </summary>
    public class PartitionClass
    {
        public int Index;
        public List<ProcessClass> MyProcesses = new List<ProcessClass>();
        public int Size;
        /// <summary>
        /// Expected to be Size minus the sizes in MyProcesses, though nothing here updates it.
        /// </summary>
        public int SizeRemaining;
        public List<Color> myRgbColor = new List<Color>();
        public int PhysicalSize;
    }
    static class Program
    {
        /// <summary>
        /// The first argument names the screen to run: FCFS, Optimal or WorstFit.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Form MyForm = null;
            if (args.Length > 0 && args[0] == "FCFS")
            {
                MyForm = new FCFS();
            }
            else if (args.Length > 0 && args[0] == "Optimal")
            {
                MyForm = new Optimal();
            }
            else if (args.Length > 0 && args[0] == "WorstFit")
            {
                MyForm = new WorstFit();
            }
            else
            {
                Console.WriteLine("Usage: OS2_Project.exe FCFS|Optimal|WorstFit");
                Environment.Exit(1);
            }
            // Under Mono a maximized form still has its default client size when Load runs, and
            // every form sizes its bitmap and layout in Load, so it starts at the screen's size.
            MyForm.Size = Screen.PrimaryScreen.WorkingArea.Size;
            Application.Run(MyForm);
        }
    }
}
