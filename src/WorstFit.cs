/*
 * Simulates worst-fit placement of processes into fixed memory partitions and draws the result as
 * a horizontal memory bar on a maximized form. On load the form computes its drawing geometry and
 * builds the input boxes. Each Done click runs CollectData to parse the four boxes into the
 * Processes and Partitions lists, then Calc to scale partitions to pixels and place each process,
 * then DrawDoubleBuffer to render. The lists, the Execute flag, the UnAdded message and the bar
 * geometry are fields shared by these steps, so the load handler must set the bar width before
 * Calc runs. Painting reuses the same back buffer, so the window always shows the last result.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text.RegularExpressions;
namespace OS2_Project
{
    public class WorstFit : Form
    {
        /// <summary>
        /// Back buffer sized to the client area at load; every draw goes here first and is then
        /// copied to the form in one DrawImage call.
        /// </summary>
        Bitmap off;
        /// <summary>
        /// Position and size of the beige background, set once in Form1_Load.
        /// </summary>
        int XBackGround, YBackGround;
        int BackGroundW, BackGroundH;
        /// <summary>
        /// Memory bar geometry; BarW is also the pixel width that Calc spreads the total memory
        /// over.
        /// </summary>
        int XBar, YBar, BarW, BarH;
        Button DoneButton = new Button();
        TextBox NumberOfProcessesBox = new TextBox();
        TextBox SizeOfProcessesBox = new TextBox();
        TextBox NumberOfPartitionsBox = new TextBox();
        TextBox SizeOfPartitionsBox = new TextBox();
        int NumberOfProcesses = 0;
        int NumberOfPartitions = 0;
        /// <summary>
        /// Sum of all partition sizes, which maps to the full bar width; it is a float so the
        /// scaling in Calc divides without integer truncation.
        /// </summary>
        float MemorySize = 0;
        /// <summary>
        /// Set by CollectData and cleared on any input error; DrawScene draws the bar only while it
        /// is true.
        /// </summary>
        bool Execute = false;
        /// <summary>
        /// Accumulated text with one line per process that could not be placed, shown in red under
        /// the bar.
        /// </summary>
        string UnAdded = null;
        List<ProcessClass> Processes = new List<ProcessClass>();
        List<PartitionClass> Partitions = new List<PartitionClass>();
        /// <summary>
        /// Scratch instances reused while building the lists and during the worst-fit search; they
        /// carry no lasting state between calls.
        /// </summary>
        ProcessClass Process = new ProcessClass();
        PartitionClass Partition = new PartitionClass();

        public WorstFit()
        {
            this.WindowState = FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.Form1_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.Form1_Paint);
            // Wires the button made by the field initializer; CreateForm later replaces DoneButton
            // with a new button and wires that one, which is the one shown.
            DoneButton.Click += new EventHandler(DoneButton_Click);
        }
        /// <summary>
        /// Runs the steps in order: parse the inputs, place the processes, then redraw; DrawScene
        /// skips the bar if parsing cleared Execute.
        /// </summary>
        private void DoneButton_Click(object sender, EventArgs e)
        {
            CollectData();
            Calc();
            DrawDoubleBuffer();
        }
        /// <summary>
        /// Worst-fit placement. Each partition's PhysicalSize is first set in pixels. Processes are
        /// then taken in input order, and each goes to the partition with the most space left. The
        /// chosen partition's SizeRemaining, MyProcesses and myRgbColor are updated, so later
        /// processes see the reduced space.
        /// </summary>
        void Calc()
        {
            float PhysicalMemorySize = BarW;
            // Pixels per memory unit. For example, BarW 850 and partitions 100 500 200 300 600
            // give MemorySize 1700 and a proportion of 0.5, so the 500 partition is 250 pixels
            // wide.
            float SizeProportion = PhysicalMemorySize / MemorySize;
            for (int i = 0; i < Partitions.Count; i++)
            {
                //Calculat the physical size
                Partitions[i].PhysicalSize = (int)(SizeProportion * Partitions[i].Size);
            }
            
            
            // Cleared on each run; appending to a null string in C# simply starts a new string.
            UnAdded = null;
            // One generator per run, so every click gives each placed process a new random colour.
            Random rnd = new Random();
            for (int i = 0; i < Processes.Count; i++)
            {
                //Try to put it in the biggest Partition avilable
                Partition = new PartitionClass();
                // A fresh holder with 0 remaining is the starting maximum; the strict comparison
                // below sends ties to the earliest partition and never picks a full one.
                Partition.SizeRemaining = 0;
                for (int j = 0; j < Partitions.Count; j++)
                {
                    if (Partitions[j].SizeRemaining > Partition.SizeRemaining)
                    {
                        Partition = Partitions[j];
                    }
                }

                // With the default inputs, 212 goes to 600 (388 left), 417 to 500 (83 left), and
                // 112 to the partition with 388 left (276 left); 426 then finds at most 300 free
                // and takes the else branch.
                if (Partition.SizeRemaining >= Processes[i].Size)
                {
                    //add it
                    Partitions[Partition.Index].SizeRemaining -= Processes[i].Size;
                    // Partition.Index equals the list position set in CollectData, which is what
                    // lets it address the list here.
                    Partitions[Partition.Index].MyProcesses.Add(Processes[i]);
                    // Next excludes its upper bound, so each channel runs 0 to 254; the colour
                    // list stays parallel to MyProcesses and is indexed the same way when drawing.
                    Color rgb_color = Color.FromArgb(rnd.Next(0, 255), rnd.Next(0, 255), rnd.Next(0, 255));
                    Partitions[Partition.Index].myRgbColor.Add(rgb_color);
                }
                else
                {
                    //Not all of the available memories have a suitable share for the process
                    int flag = 0;
                    // Tests full Size rather than what remains. This separates a process that
                    // could fit once memory frees up from one larger than every partition. With
                    // the defaults, 426 fits in 500 so it waits, while 800 exceeds all of them and
                    // is reported as never fitting.
                    for (int j = 0; j < Partitions.Count; j++)
                    {
                        if (Partitions[j].Size >= Processes[i].Size)
                        {
                            flag = 1;
                            break;
                        }
                    }
                    if (flag == 1)
                    {
                        //it can wait
                        UnAdded += "Process Number: " + (i + 1) + " is going to wait\n";
                    }
                    else
                    {
                        UnAdded += "Process Number: " + (i + 1) + " can not be added in any partitions as it is bigger than all of them\n";
                    }
                }
            }
        }       
        /// <summary>
        /// Shows one message box per partition, listing the zero-based index and size of each
        /// process placed in it.
        /// </summary>
        void Check()
        {
            string s = null;
            for (int i = 0; i < Partitions.Count; i++)
            {
                s = null;
                for (int j = 0; j < Partitions[i].MyProcesses.Count; j++)
                {
                    s += Partitions[i].MyProcesses[j].Index + " " + Partitions[i].MyProcesses[j].Size + ", ";
                }
                MessageBox.Show(s);
            }
        }
        /// <summary>
        /// Rebuilds both lists from the four text boxes. It stops at the first bad value with a
        /// message and sets Execute false, leaving the lists holding only what was parsed before
        /// that point.
        /// </summary>
        void CollectData()
        {
            Execute = true;
            Processes = new List<ProcessClass>();
            Partitions = new List<PartitionClass>();
            // The count box must hold an integer; it is then only compared with the number of
            // sizes given.
            if(!int.TryParse(NumberOfProcessesBox.Text, out NumberOfProcesses))
            {
                MessageBox.Show("Please Enter Integer For Number Of Processes");
                Execute = false;
                return;
            }
            // The text is trimmed before splitting on whitespace runs, so leading or trailing
            // spaces give no empty entry to change the count or fail to parse.
            string[] strs = Regex.Split(SizeOfProcessesBox.Text.Trim(), @"\s{1,}");
            // An empty box still splits into one empty entry, so it fails either this count check
            // or the integer parse below.
            if(strs.Length != NumberOfProcesses)
            {
                MessageBox.Show("Please Enter Number Of Processes Equal To Number Of Processes Size");
                Execute = false;
                return;
            }
            int size;
            for(int i = 0; i < strs.Length; i++)
            {
                if(!int.TryParse(strs[i], out size))
                {
                    MessageBox.Show("Please Enter Integer Value For The Size Of Process Number: " + (i + 1));
                    Execute = false;
                    return;
                }
                Process = new ProcessClass();
                // Zero-based; messages and labels show it as i + 1.
                Process.Index = i;
                Process.Size = size;
                Processes.Add(Process);
            }
            if (!int.TryParse(NumberOfPartitionsBox.Text, out NumberOfPartitions))
            {
                MessageBox.Show("Please Enter Integer For Number Of Partitions");
                Execute = false;
                return;
            }
            strs = Regex.Split(SizeOfPartitionsBox.Text.Trim(), @"\s{1,}");
            if (strs.Length != NumberOfPartitions)
            {
                MessageBox.Show("Please Enter Number Of Partitions Equal To Number Of Partitions Size");
                Execute = false;
                return;
            }
            // Reset before summing so repeated clicks do not add up totals.
            MemorySize = 0;
            for (int i = 0; i < strs.Length; i++)
            {
                if (!int.TryParse(strs[i], out size))
                {
                    MessageBox.Show("Please Enter Integer Value For The Size Of Partition Number: " + (i + 1));
                    Execute = false;
                    return;
                }
                Partition = new PartitionClass();
                Partition.Size = size;
                Partition.Index = i;
                // Each partition starts empty, with its whole size remaining.
                Partition.SizeRemaining = size;
                Partitions.Add(Partition);
                MemorySize += size;
            }
        }
        /// <summary>
        /// Shows the parsed counts, each process's index and size, and each partition's size and
        /// remaining space in one message box.
        /// </summary>
        void PrintAll()
        {
            string s = null;
            s += NumberOfProcesses + "\n";
            for(int i = 0; i < Processes.Count; i++)
            {
                s += Processes[i].Index + " " + Processes[i].Size + "\n";
            }
            s += "\n";
            s += NumberOfPartitions + "\n";
            for (int i = 0; i < Partitions.Count; i++)
            {
                s += Partitions[i].Size + " " + Partitions[i].SizeRemaining + "\n";
            }
            MessageBox.Show(s);
        }
        #region GraphicsStuff
        /// <summary>
        /// The buffer and all geometry are sized from the client area at this moment and kept in
        /// fields for later draws.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            off = new Bitmap(this.ClientSize.Width, this.ClientSize.Height);
            XBackGround = 10;
            YBackGround = 200;
            BackGroundW = this.ClientSize.Width - XBackGround * 2;
            BackGroundH = this.ClientSize.Height - 220;
            XBar = XBackGround * 8;
            // For a 1366 by 700 client area, BackGroundH is 480, YBar is 340, BarH is 140 and BarW
            // is 1246, so the bar runs from x 80 to 1326.
            YBar = (BackGroundH + YBackGround) / 2;
            BarW = this.ClientSize.Width - XBar - XBar / 2;
            BarH = (BackGroundH + YBackGround) / 2 - YBackGround;
            CreateForm();
        }
        /// <summary>
        /// Builds two rows of label and text box pairs. Each control is placed right of the
        /// previous one by adding up widths, and defaults are prefilled so Done works at once.
        /// </summary>
        public void CreateForm()
        {
            this.Text = "Worst-Fit-Algorithm";

            int LabelY = 100;
            int LabelsPadding = 10;

            //NumberOfProcessesLabel
            Label NumberOfProcessesLabel = new Label();
            // AutoSize gives the label its text width, which the box positions below rely on.
            NumberOfProcessesLabel.AutoSize = true;
            NumberOfProcessesLabel.BackColor = Color.White;
            NumberOfProcessesLabel.Text = "Number Of Processes:";
            NumberOfProcessesLabel.Left = LabelsPadding;
            NumberOfProcessesLabel.Top = LabelY;
            this.Controls.Add(NumberOfProcessesLabel);

            //NumberOfProcessesBox
            NumberOfProcessesBox = new TextBox();
            NumberOfProcessesBox.Left = LabelsPadding + NumberOfProcessesLabel.Width;
            NumberOfProcessesBox.Top = LabelY;
            NumberOfProcessesBox.Text = "5";
            this.Controls.Add(NumberOfProcessesBox);

            //SizeOfProcessLabel
            Label SizeOfProcessLabel = new Label();
            SizeOfProcessLabel.AutoSize = true;
            SizeOfProcessLabel.Text = "Size Of Processes:";
            SizeOfProcessLabel.BackColor = Color.White;
            SizeOfProcessLabel.Left = LabelsPadding * 2 + NumberOfProcessesLabel.Width + NumberOfProcessesBox.Width;
            SizeOfProcessLabel.Top = LabelY;
            this.Controls.Add(SizeOfProcessLabel);

            //SizeOfProcessesBox
            SizeOfProcessesBox = new TextBox();
            SizeOfProcessesBox.Left = LabelsPadding * 2 + NumberOfProcessesLabel.Width + NumberOfProcessesBox.Width + SizeOfProcessLabel.Width;
            SizeOfProcessesBox.Top = LabelY;
            // Four times the default width, to hold a list of sizes.
            SizeOfProcessesBox.Size = new Size(SizeOfProcessesBox.Width * 4, SizeOfProcessesBox.Height);
            SizeOfProcessesBox.Text = "212 417 112 426 800";
            this.Controls.Add(SizeOfProcessesBox);

            //NumberOfPartitionLabel
            Label NumberOfPartitionsLabel = new Label();
            NumberOfPartitionsLabel.AutoSize = true;
            NumberOfPartitionsLabel.BackColor = Color.White;
            NumberOfPartitionsLabel.Text = "Number Of Partitions:";
            NumberOfPartitionsLabel.Left = LabelsPadding;
            // The second row sits two label heights below the first.
            NumberOfPartitionsLabel.Top = LabelY + NumberOfProcessesLabel.Height * 2;
            this.Controls.Add(NumberOfPartitionsLabel);

            //NumberOfPartitionBox
            NumberOfPartitionsBox = new TextBox();
            NumberOfPartitionsBox.Left = LabelsPadding + NumberOfPartitionsLabel.Width;
            NumberOfPartitionsBox.Top = LabelY + NumberOfProcessesLabel.Height * 2;
            NumberOfPartitionsBox.Text = "5";
            this.Controls.Add(NumberOfPartitionsBox);

            //SizeOfPartitionsLabel
            Label SizeOfPartitionsLabel = new Label();
            SizeOfPartitionsLabel.AutoSize = true;
            SizeOfPartitionsLabel.BackColor = Color.White;
            SizeOfPartitionsLabel.Text = "Size Of Partitions:";
            SizeOfPartitionsLabel.Left = LabelsPadding * 2 + NumberOfPartitionsLabel.Width + NumberOfPartitionsBox.Width;
            SizeOfPartitionsLabel.Top = LabelY + NumberOfProcessesLabel.Height * 2;
            this.Controls.Add(SizeOfPartitionsLabel);

            //SizeOfPartitionBox
            SizeOfPartitionsBox = new TextBox();
            SizeOfPartitionsBox.Left = LabelsPadding * 2 + NumberOfPartitionsLabel.Width + NumberOfPartitionsBox.Width + SizeOfPartitionsLabel.Width;
            SizeOfPartitionsBox.Top = LabelY + NumberOfProcessesLabel.Height * 2;
            SizeOfPartitionsBox.Size = new Size(SizeOfPartitionsBox.Width * 4, SizeOfPartitionsBox.Height);
            SizeOfPartitionsBox.Text = "100 500 200 300 600";
            this.Controls.Add(SizeOfPartitionsBox);

            //DoneButton
            DoneButton = new Button();
            DoneButton.Size = new Size(100, 100);
            DoneButton.Left = this.ClientSize.Width - DoneButton.Width - LabelsPadding;
            // Half the button rises above the first row: with LabelY 100 and a height of 100, its
            // top is 50.
            DoneButton.Top = LabelY - DoneButton.Height/2;
            DoneButton.Text = "Done";
            // This handler is the one bound to the visible button.
            DoneButton.Click += new EventHandler(DoneButton_Click);
            this.Controls.Add(DoneButton);

            //WindowTitle
            Button WindowTitle = new Button();
            WindowTitle.Size = new Size(300, 50);
            WindowTitle.Left = this.ClientSize.Width/2 - DoneButton.Width/2;
            WindowTitle.Top = LabelsPadding/2;
            WindowTitle.Text = "Worst Fit Memory Management Algorithm";
            this.Controls.Add(WindowTitle);
        }
        /// <summary>
        /// Redraws through the buffer so the last result survives repaints; the event's own
        /// Graphics is not used.
        /// </summary>
        private void Form1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            DrawDoubleBuffer();
        }
        /// <summary>
        /// Draws the whole scene into the given Graphics. Partitions are laid out left to right
        /// from XBar, each PhysicalSize wide. Inside each one, placed processes are stacked as
        /// coloured blocks, and the black bar stays visible where space is unused.
        /// </summary>
        private void DrawScene(Graphics g)
        {
            g.Clear(Color.White);
            g.FillRectangle(Brushes.Beige, XBackGround, YBackGround, BackGroundW, BackGroundH);            
            if(Execute)
            {
                Font font = new Font("Arial", 10);
                //Draw The Label for memory size            
                float x = XBar;
                float y = YBar - 30;
                PointF point = new PointF(x, y);
                x = XBar + BarW;
                y = YBar - 30;
                PointF point2 = new PointF(x, y);
                x = XBar - 30;
                y = YBar + BarH + 5;
                PointF point3 = new PointF(x, y);

                StringFormat Format2 = new StringFormat();
                Format2.Alignment = StringAlignment.Center;

                g.DrawString("0", font, Brushes.Black, point, Format2);
                g.DrawString(MemorySize+"", font, Brushes.Black, point2, Format2);
                // The caption sits left of the red remaining values drawn under each partition.
                g.DrawString("Remaining \n Storage Size:", font, Brushes.Red, point3, Format2);

                //Draw The Memory bar
                g.FillRectangle(Brushes.Black, XBar, YBar, BarW, BarH);
                // Left edge in pixels of the partition being drawn; it advances by whole
                // PhysicalSize values, so block rounding inside one partition does not shift the
                // next.
                int counting = XBar;
                for(int i = 0; i < Partitions.Count; i++)
                {
                    //Draw Partition Bar
                    int PhysicalPartitionWidth = counting;
                    // Pixels per memory unit within this partition, taken from its rounded
                    // PhysicalSize; for example 0.5 for a 500 partition drawn 250 wide, so a 417
                    // process becomes a 208 pixel block.
                    float ProcessPhysicalSizeProportion = (float)Partitions[i].PhysicalSize / Partitions[i].Size;                    
                    int PhysicalProcessSize = Partitions[i].PhysicalSize / 2;
                    for (int j = 0; j < Partitions[i].MyProcesses.Count; j++)
                    {
                        PhysicalProcessSize = (int)(Partitions[i].MyProcesses[j].Size * ProcessPhysicalSizeProportion);
                        SolidBrush myBrush = new SolidBrush(Partitions[i].myRgbColor[j]);
                        g.FillRectangle(myBrush, PhysicalPartitionWidth, YBar, PhysicalProcessSize, BarH);
                        myBrush.Dispose();

                                                
                        font.Dispose();
                        font = new Font("Arial", 10);
                        // Labels are centred on the block, with the process name at mid height and
                        // its size 15 pixels lower.
                        x = PhysicalPartitionWidth + PhysicalProcessSize / 2;
                        y = YBar + BarH / 2;
                        point = new PointF(x, y);
                        x = PhysicalPartitionWidth + PhysicalProcessSize / 2;
                        y = YBar + BarH / 2+ 15;
                        point2 = new PointF(x, y);
                        Format2.Dispose();
                        Format2 = new StringFormat();
                        Format2.Alignment = StringAlignment.Center;
                        g.DrawString("P" + (Partitions[i].MyProcesses[j].Index + 1), font, Brushes.Black, point, Format2);
                        g.DrawString(Partitions[i].MyProcesses[j].Size + "", font, Brushes.Black, point2, Format2);

                        // The next block starts where this one ends.
                        PhysicalPartitionWidth += PhysicalProcessSize;
                    }
                    //Draw remaining Partitions size
                    x = PhysicalPartitionWidth + Partitions[i].SizeRemaining * ProcessPhysicalSizeProportion / 2;
                    // The remaining value is centred over the unused part of the partition, just
                    // below the bar.
                    y = YBar + BarH + 15;
                    point2 = new PointF(x, y);
                    g.DrawString(Partitions[i].SizeRemaining + "", font, Brushes.Red, point2, Format2);
                    counting += Partitions[i].PhysicalSize;                    
                }
                counting = XBar;
                //Draw Partition Size Label
                Pen p = new Pen(Color.White,5);
                // Second pass, run after all blocks so the white separators are drawn on top of
                // them; each partition gets its size above the bar and a 5 pixel line at its right
                // edge.
                for (int i = 0; i < Partitions.Count; i++)
                {
                    x = counting + Partitions[i].PhysicalSize / 2;
                    y = YBar - 30;
                    point2 = new PointF(x, y);
                    g.DrawString(Partitions[i].Size + "", font, Brushes.Black, point2, Format2);
                    p.Dispose();
                    p = new Pen(Color.White,5);
                    g.DrawLine(p, counting + Partitions[i].PhysicalSize, YBar, counting + Partitions[i].PhysicalSize, YBar + BarH);
                    counting += Partitions[i].PhysicalSize;
                }
                // Closes the left end of the bar, which the loop does not draw.
                g.DrawLine(p, XBar, YBar, XBar, YBar + BarH);
                //Draw Unadded processes Label
                x = (XBar + BarW) / 2;
                // Unplaced-process messages go 40 pixels below the bar in a larger font.
                y = YBar + BarH + 40;
                point2 = new PointF(x, y);
                p.Dispose();
                font.Dispose();
                font = new Font("Arial", 15);
                g.DrawString(UnAdded, font, Brushes.Red, point2, Format2);
                font.Dispose();
                Format2.Dispose();
            }
        }
        /// <summary>
        /// Renders into the off bitmap, then copies it to the form at the origin, so the window
        /// updates in one step rather than shape by shape.
        /// </summary>
        private void DrawDoubleBuffer()
        {
            Graphics g = Graphics.FromImage(off);
            DrawScene(g);
            g.Dispose();

            Graphics g2 = this.CreateGraphics();
            g2.DrawImage(off,0,0);
            g2.Dispose();
        }
        #endregion
        
    }
}
