/*
 * Simulates optimal page replacement for a reference string and draws one column per reference
 * showing the frames and whether that reference faulted. The Done button runs four steps in order:
 * CollectData resets the lists and parses the boxes, Calc appends one ProcessClass2 snapshot per
 * reference to Processes, NumberOfPageFaultFun counts the faulting snapshots, and DrawDoubleBuffer
 * paints them. Calc first fills empty frames, then, once a miss finds every frame used, switches
 * to a look-ahead phase that marks pages by their next use to choose the victim. DrawScene draws
 * results only while Execute is true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Text.RegularExpressions;

namespace OS2_Project
{
    /// <summary>
    /// Frame contents after one reference, in frame order, and whether that reference faulted; Calc
    /// builds a new one for every step, copying the previous pages into new objects.
    /// </summary>
    public class ProcessClass2
    {
        public bool isPageFault;
        public List<PageClass> Pages = new List<PageClass>();
    }
    /// <summary>
    /// A page held in a frame. PageCounter is 1 when the page is loaded and grows by one on each
    /// later step, so a larger value means longer residence; isExist is the look-ahead mark set
    /// during the replacement phase.
    /// </summary>
    public class PageClass
    {
        public int Page;
        public int PageCounter;
        public bool isExist;
    }
    public class Optimal : Form
    {
        // Variabels For Doubling Screen
        Bitmap off;
        // Variable For Back Ground
        int XBackGround;
        /// <summary>
        /// These and the bar values below are set in Load from the client size; the bar is where
        /// DrawScene places the columns.
        /// </summary>
        int YBackGround;
        int BackGroundW;
        int BackGroundH;
        int XBar;
        int YBar;
        int BarW;
        int BarH;
        int NumberOfPageFaultX;
        int NumberOfPageFaultY;

        // Variable Of Controls
        private Button DoneButton = new Button();
        private TextBox NumberOfFramesBox = new TextBox();
        private TextBox ReferenceStringBox = new TextBox();

        // Application Data
        int NumberOfFrames = 0, PageFaultCounter = 0;
        /// <summary>
        /// Set by CollectData and cleared on invalid input; DrawScene draws results only while it
        /// is true.
        /// </summary>
        bool Execute = false;
        /// <summary>
        /// One snapshot per processed reference, in order, so Processes[i] pairs with
        /// ReferenceString[i] when drawn.
        /// </summary>
        List<ProcessClass2> Processes = new List<ProcessClass2>();
        List<PageClass> Pages = new List<PageClass>();
        List<int> ReferenceString = new List<int>();
        /// <summary>
        /// Scratch references reassigned throughout Calc; each snapshot added to Processes is a new
        /// object.
        /// </summary>
        ProcessClass2 Process = new ProcessClass2();
        PageClass Page = new PageClass();

        public Optimal()
        {
            this.WindowState = FormWindowState.Maximized;
            this.Load += new EventHandler(Form1_Load);
            this.Paint += Form1_Paint;
            DoneButton.Click += DoneButton_Click;
        }
        /// <summary>
        /// Calc needs the fresh lists and parsed values from CollectData, and the counter must be
        /// computed before drawing. Invalid input still runs Calc on whatever ReferenceString
        /// holds, but drawing stays off.
        /// </summary>
        private void DoneButton_Click(object sender, EventArgs e)
        {
            CollectData();
            Calc();
            NumberOfPageFaultFun();
            DrawDoubleBuffer();
        }
        void Calc()
        {
            // index is kept after the loop: when it stops early it points at the first reference
            // that misses with all frames full, which the second phase resolves first.
            int index = 0;
            for (; index < ReferenceString.Count; index++)
            {
                // The first reference always faults into empty frames; whenever this list has
                // entries, CollectData has ensured NumberOfFrames is at least 1.
                if (index == 0)
                {
                    Page = new PageClass();
                    Page.isExist = false;
                    Page.Page = ReferenceString[index];
                    Page.PageCounter = 1;
                    Process = new ProcessClass2();
                    Process.Pages.Add(Page);
                    Process.isPageFault = true;
                    Processes.Add(Process);
                }
                else
                {
                    int subIndex = 0;
                    for (; subIndex < Processes[index - 1].Pages.Count; subIndex++)
                    {
                        if (Processes[index - 1].Pages[subIndex].Page == ReferenceString[index])
                        {
                            break;
                        }
                    }
                    // Hit: the snapshot repeats the previous frames with every counter one higher
                    // and no fault.
                    if (subIndex < Processes[index - 1].Pages.Count)
                    {
                        Process = new ProcessClass2();
                        for (int i = 0; i < Processes[index - 1].Pages.Count; i++)
                        {
                            Page = new PageClass();
                            Page.Page = Processes[index - 1].Pages[i].Page;
                            Page.PageCounter = Processes[index - 1].Pages[i].PageCounter + 1;
                            Page.isExist = Processes[index - 1].Pages[i].isExist;
                            Process.Pages.Add(Page);
                        }
                        Process.isPageFault = false;
                        Processes.Add(Process);
                    }
                    else if (subIndex == Processes[index - 1].Pages.Count)
                    {
                        // A miss with every frame used needs replacement, so this phase stops and
                        // leaves index at that reference. With the default 3 frames and 7 0 1 2
                        // ..., references 7, 0 and 1 fault into the frames and the loop stops at
                        // index 3, reference 2.
                        if (Processes[index - 1].Pages.Count == NumberOfFrames)
                        {
                            break;
                        }
                        Process = new ProcessClass2();
                        for (int i = 0; i < Processes[index - 1].Pages.Count; i++)
                        {
                            Page = new PageClass();
                            Page.Page = Processes[index - 1].Pages[i].Page;
                            Page.PageCounter = Processes[index - 1].Pages[i].PageCounter + 1;
                            Page.isExist = Processes[index - 1].Pages[i].isExist;
                            Process.Pages.Add(Page);
                        }
                        Page = new PageClass();
                        Page.isExist = false;
                        Page.Page = ReferenceString[index];
                        Page.PageCounter = 1;
                        Process.Pages.Add(Page);
                        Process.isPageFault = true;
                        Processes.Add(Process);
                    }
                }
            }
            if (index < ReferenceString.Count)
            {
                int markedCount = 0, tempIndex = index;
                // The replacement phase works in rounds. A round runs ahead marking the frame pages
                // referenced next (isExist), with markedCount counting them, then when all pages
                // but one are marked it rewinds index to tempIndex and resolves that one reference.
                while (true)
                {
                    // With NumberOfFrames - 1 pages marked, the single unmarked one is used
                    // farthest ahead. For 1 frame the threshold is 0, so each reference resolves
                    // at once and the one page is replaced on any miss.
                    if (markedCount >= NumberOfFrames - 1)
                    {
                        // tempIndex holds the reference awaiting resolution; index rewinds to it,
                        // and tempIndex moves to the next one, where the next round's look-ahead
                        // begins.
                        index = tempIndex;
                        tempIndex = index + 1;
                        markedCount = 0;
                        int subIndex = 0;
                        for (; subIndex < Processes[Processes.Count - 1].Pages.Count; subIndex++)
                        {
                            if (Processes[Processes.Count - 1].Pages[subIndex].Page == ReferenceString[index])
                            {
                                break;
                            }
                        }
                        if (subIndex < Processes[Processes.Count - 1].Pages.Count)
                        {
                            Process = new ProcessClass2();
                            for (int i = 0; i < Processes[Processes.Count - 1].Pages.Count; i++)
                            {
                                Page = new PageClass();
                                Page.Page = Processes[Processes.Count - 1].Pages[i].Page;
                                Page.PageCounter = Processes[Processes.Count - 1].Pages[i].PageCounter + 1;
                                // Each new snapshot starts with every mark cleared, so the next
                                // round marks against the updated frames.
                                Page.isExist = false;
                                Process.Pages.Add(Page);
                            }
                            Process.isPageFault = false;
                            Processes.Add(Process);
                        }
                        else if (subIndex == Processes[Processes.Count - 1].Pages.Count)
                        {
                            // Default example: frames 7, 0, 1 with the miss on 2 at index 3;
                            // scanning ahead marks 0 at index 4 and 1 at index 13, leaving 7
                            // unmarked with counter 3, so 2 replaces 7 in its frame.
                            int OldestPageCounter = 0;
                            // Starting from 0 and -1 lets the first unmarked page win the scan,
                            // since every counter is at least 1.
                            int IndexOfReplacedPageFrame = -1;
                            for (int i = 0; i < Processes[Processes.Count - 1].Pages.Count; i++)
                            {
                                // Victim is the unmarked page, the one used farthest ahead or never
                                // again. Among several unmarked pages it is the oldest
                                // (largest PageCounter).
                                if (Processes[Processes.Count - 1].Pages[i].PageCounter > OldestPageCounter && Processes[Processes.Count - 1].Pages[i].isExist == false)
                                {
                                    OldestPageCounter = Processes[Processes.Count - 1].Pages[i].PageCounter;
                                    IndexOfReplacedPageFrame = i;
                                }
                            }
                            Process = new ProcessClass2();
                            for (int i = 0; i < Processes[Processes.Count - 1].Pages.Count; i++)
                            {
                                // The new page takes the victim's slot, so frame order stays fixed
                                // from column to column.
                                if (i == IndexOfReplacedPageFrame)
                                {
                                    Page = new PageClass();
                                    Page.isExist = false;
                                    Page.Page = ReferenceString[index];
                                    Page.PageCounter = 1;
                                    Process.Pages.Add(Page);
                                }
                                else
                                {
                                    Page = new PageClass();
                                    Page.Page = Processes[Processes.Count - 1].Pages[i].Page;
                                    Page.PageCounter = Processes[Processes.Count - 1].Pages[i].PageCounter + 1;
                                    Page.isExist = false;
                                    Process.Pages.Add(Page);
                                }
                            }
                            Process.isPageFault = true;
                            Processes.Add(Process);
                        }
                        // index now points at the reference after the one just resolved, where
                        // marking resumes; that reference is itself marked if it is already in a
                        // frame.
                        index++;
                    }
                    // Ends once the reference just resolved was the last one.
                    if (index == ReferenceString.Count)
                    {
                        break;
                    }
                    // Marks each frame page that equals the reference under look-ahead, counting it
                    // once.
                    for (int i = 0; i < Processes[Processes.Count - 1].Pages.Count; i++)
                    {
                        if (Processes[Processes.Count - 1].Pages[i].Page == ReferenceString[index] && Processes[Processes.Count - 1].Pages[i].isExist == false)
                        {
                            Processes[Processes.Count - 1].Pages[i].isExist = true;
                            markedCount++;
                        }
                    }
                    // At the end of the string the unmarked pages are never used again. This forces
                    // resolution so the loop does not run off the end.
                    if (index == ReferenceString.Count - 1 && markedCount < NumberOfFrames - 1)
                    {
                        markedCount = NumberOfFrames - 1;
                    }
                    index++;
                }
            }
        }
        void NumberOfPageFaultFun()
        {
            // Reset on each click, then counts the snapshots flagged as faults; for the default
            // input this gives 9.
            PageFaultCounter = 0;
            for (int i = 0; i < Processes.Count; i++)
            {
                if (Processes[i].isPageFault == true)
                {
                    PageFaultCounter++;
                }
            }
        }
        void CollectData()
        {
            Execute = true;
            // Fresh lists each click, since Calc and the drawing index them from zero and would
            // otherwise include the previous run.
            Processes = new List<ProcessClass2>();
            Pages = new List<PageClass>();
            ReferenceString = new List<int>();
            // TryParse accepts negatives, so zero and negative frame counts are rejected here.
            if (!(int.TryParse(NumberOfFramesBox.Text, out NumberOfFrames)) || NumberOfFrames < 1)
            {
                MessageBox.Show("Please Enter Integer Value In Number Of Frames Box And Must Be Greater Than Zero");
                Execute = false;
            }
            else
            {
                // A run of whitespace is one separator. Leading and trailing whitespace is trimmed
                // first, so it yields no empty entry.
                string[] Numbers = Regex.Split(ReferenceStringBox.Text.Trim(), @"\s{1,}");
                int Temp;
                for (int i = 0; i < Numbers.Length; i++)
                {
                    // An empty or all-blank box splits into one empty entry, which fails here and
                    // is reported as number 1.
                    if (!(int.TryParse(Numbers[i], out Temp)))
                    {
                        MessageBox.Show("Please Enter Integer Value In Reference String Box: Number " + (i + 1));
                        Execute = false;
                        return;
                    }
                    else
                    {
                        // Values parsed before a bad entry stay in ReferenceString; Execute false
                        // keeps them from being drawn.
                        ReferenceString.Add(Temp);
                    }
                }
                if (Numbers.Length == 0)
                {
                    MessageBox.Show("Please Enter Integer Value In Reference String Box: Number And Must Contian At Least 1 Number");
                    Execute = false;
                    return;
                }
            }
        }
        /// <summary>
        /// Shows one message box per snapshot with its fault flag and frame pages, adding each
        /// fault to PageFaultCounter, then one box with the snapshot count and that counter.
        /// </summary>
        void PrintAll()
        {
            string myString = null;
            for (int i = 0; i < Processes.Count; i++)
            {
                myString = null;
                myString += Processes[i].isPageFault + "  \n";
                for (int j = 0; j < Processes[i].Pages.Count; j++)
                {
                    myString += Processes[i].Pages[j].Page + "\n";
                }
                MessageBox.Show(myString);
                if (Processes[i].isPageFault == true)
                {
                    PageFaultCounter++;
                }
            }
            MessageBox.Show(Processes.Count + "  " + PageFaultCounter);
        }
        private void Form1_Load(object sender, EventArgs e)
        {
            // Sized once here from the client area; DrawDoubleBuffer copies it at the form's
            // top-left.
            off = new Bitmap(ClientSize.Width, ClientSize.Height);
            XBackGround = 10;
            YBackGround = 200;
            BackGroundW = ClientSize.Width - XBackGround * 2;
            BackGroundH = ClientSize.Height - 210;
            XBar = XBackGround * 2;
            // The bar starts an eighth of the background height below its top and is inset 20
            // pixels from each side.
            YBar = YBackGround + BackGroundH / 8;
            BarW = ClientSize.Width - XBar * 2;
            BarH = YBar * 2 - BackGroundH / 16;
            CreateForm();
        }
        public void CreateForm()
        {
            this.Text = "Optimal-Algorithm";
            // Inputs sit in a row at y = 100, each placed after the widths of the controls to its
            // left; the Done button sits at the right edge, centred vertically on that row.
            int Top = 100, Left = 10;
            Label NumberOfFramesLabel = new Label();
            NumberOfFramesLabel.AutoSize = true;
            NumberOfFramesLabel.BackColor = Color.White;
            NumberOfFramesLabel.Text = "Number Of Frames:";
            NumberOfFramesLabel.Left = Left;
            NumberOfFramesLabel.Top = Top;
            Controls.Add(NumberOfFramesLabel);


            NumberOfFramesBox = new TextBox();
            NumberOfFramesBox.Left = Left + NumberOfFramesLabel.Width;
            NumberOfFramesBox.Top = Top;
            NumberOfFramesBox.Text = "3";
            Controls.Add(NumberOfFramesBox);


            Label ReferenceStringLabel = new Label();
            ReferenceStringLabel.AutoSize = true;
            ReferenceStringLabel.Text = "Reference String:";
            ReferenceStringLabel.BackColor = Color.White;
            ReferenceStringLabel.Left = Left * 2 + NumberOfFramesLabel.Width + NumberOfFramesBox.Width;
            ReferenceStringLabel.Top = Top;
            Controls.Add(ReferenceStringLabel);


            ReferenceStringBox = new TextBox();
            ReferenceStringBox.Left = Left * 2 + NumberOfFramesLabel.Width + NumberOfFramesBox.Width + ReferenceStringLabel.Width;
            ReferenceStringBox.Top = Top;
            ReferenceStringBox.Size = new Size(ReferenceStringBox.Width * 6, ReferenceStringBox.Height);
            ReferenceStringBox.Text = "7 0 1 2 0 3 0 4 2 3 0 3 2 1 2 0 1 7 0 1";
            Controls.Add(ReferenceStringBox);


            DoneButton = new Button();
            DoneButton.Size = new Size(100, 100);
            DoneButton.Left = ClientSize.Width - DoneButton.Width - Left;
            DoneButton.Top = Top - DoneButton.Height / 2;
            DoneButton.Text = "Done";
            DoneButton.Click += DoneButton_Click;
            Controls.Add(DoneButton);

            Button WindowTitle = new Button();
            WindowTitle.Size = new Size(300, 50);
            WindowTitle.Left = ClientSize.Width / 2 - DoneButton.Width / 2;
            WindowTitle.Top = 5;
            WindowTitle.Text = "Optimal Page && Frame Replacement Algorithm";
            Controls.Add(WindowTitle);

            // Four button widths in from the right edge; DrawScene centres the total horizontally
            // on this point with its centred StringFormat.
            NumberOfPageFaultX = ClientSize.Width - DoneButton.Width * 4 - Left;
            NumberOfPageFaultY = Top + DoneButton.Height / 8;
        }
        private void Form1_Paint(object sender, PaintEventArgs e)
        {
            // Draws through a Graphics of its own rather than the event's.
            DrawDoubleBuffer();
        }
        private void DrawScene(Graphics g)
        {
            g.Clear(Color.White);
            g.FillRectangle(Brushes.Beige, XBackGround, YBackGround, BackGroundW, BackGroundH);
            if (Execute == true)
            {
                g.FillRectangle(Brushes.White, XBar, YBar, BarW, BarH);
                Font TextFont = new Font("Arial", 10);
                StringFormat Format = new StringFormat();
                Format.Alignment = StringAlignment.Center;
                // Column width: the bar's right edge split evenly over the snapshots; with a
                // 1900-pixel edge and the default 20 references each column is 95 pixels.
                float Distance = (float)(XBar + BarW) / Processes.Count;
                // Each frame box gets an equal share of the bar height less 120 pixels, kept for
                // the reference number above and the fault label below.
                float Height = (float)(BarH - 120) / NumberOfFrames;
                // Text is centred on Xvalue, the middle of the first column shifted 10 pixels
                // left.
                float Xvalue = XBar - 10 + (Distance / 2);
                float Yvalue = YBar + 10;
                PointF Coordinates = new PointF(Xvalue, Yvalue);
                for (int i = 0; i < Processes.Count; i++)
                {
                    Yvalue = YBar + 10;
                    Coordinates = new PointF(Xvalue, Yvalue);
                    // Relies on Processes[i] belonging to ReferenceString[i], which holds because
                    // Calc adds one snapshot per reference.
                    g.DrawString((ReferenceString[i] + ""), TextFont, Brushes.Red, Coordinates, Format);
                    Yvalue += 30;
                    int j = 0;
                    for (; j < Processes[i].Pages.Count; j++)
                    {
                        // Boxes are half a column wide and centred on Xvalue; the page number is
                        // drawn at the box's vertical middle.
                        g.FillRectangle(Brushes.LightGray, Xvalue - Distance / 4, Yvalue, Distance / 2, Height);
                        g.DrawRectangle(Pens.Gray, Xvalue - Distance / 4, Yvalue, Distance / 2, Height);
                        Yvalue += Height / 2;
                        Coordinates = new PointF(Xvalue, Yvalue);
                        g.DrawString("" + Processes[i].Pages[j].Page, TextFont, Brushes.Black, Coordinates, Format);
                        Yvalue += (Height - Height / 2);
                        Coordinates = new PointF(Xvalue, Yvalue);
                    }
                    // Frames not yet filled in the first phase are drawn as empty boxes, so every
                    // column shows NumberOfFrames slots.
                    if (Processes[i].Pages.Count < NumberOfFrames)
                    {
                        for (int j1 = Processes[i].Pages.Count; j1 < NumberOfFrames; j1++)
                        {
                            g.FillRectangle(Brushes.LightGray, Xvalue - Distance / 4, Yvalue, Distance / 2, Height);
                            g.DrawRectangle(Pens.Gray, Xvalue - Distance / 4, Yvalue, Distance / 2, Height);
                            Yvalue += (Height);
                            Coordinates = new PointF(Xvalue, Yvalue);
                        }
                    }
                    Yvalue = YBar + BarH - 50;
                    Coordinates = new PointF(Xvalue, Yvalue);
                    if (Processes[i].isPageFault == true)
                    {
                        g.DrawString("Page\nFault", TextFont, Brushes.Red, Coordinates, Format);
                    }
                    else
                    {
                        g.DrawString("Not\nPage\nFault", TextFont, Brushes.Black, Coordinates, Format);
                    }
                    Xvalue += Distance;
                }
                TextFont.Dispose();
                TextFont = new Font("Arial", 20);
                Coordinates = new PointF(NumberOfPageFaultX, NumberOfPageFaultY);
                g.DrawString("Number Of Page Faults = " + PageFaultCounter, TextFont, Brushes.Red, Coordinates, Format);
                TextFont.Dispose();
                Format.Dispose();
            }
        }
        private void DrawDoubleBuffer()
        {
            Graphics g2 = Graphics.FromImage(off);
            DrawScene(g2);
            g2.Dispose();
            Graphics g1 = CreateGraphics();
            g1.DrawImage(off, 0, 0);
            g1.Dispose();
        }
    }
}
