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
}
