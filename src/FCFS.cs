/*
 * Simulates first-come-first-served disk scheduling on a form and draws the head's path. Load
 * builds the text boxes and fixes the panel bounds and the off-screen bitmap. The OK button runs
 * CalcPath, which parses the boxes, totals the seek distance and turns each move into a segment in
 * lines, then redraws. DrawScene paints only the background until execute is set, then draws
 * cylinder ticks along the panel's top edge and the chain of arrows, each one row lower than the
 * last. All painting goes to the bitmap, which is then copied to the screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace OS2_Project
{
    /// <summary>
    /// One head move in client pixels, from the cylinder it leaves (s) to the one it reaches (e).
    /// </summary>
    class line
    {
        public Point s, e;
    }
    public class FCFS : Form
    {
        /// <summary>
        /// Off-screen bitmap sized to the client area in Load; each frame is drawn here and then
        /// copied to the screen in one call.
        /// </summary>
        Bitmap off;
        /// <summary>
        /// Panel bounds in pixels; the cylinder axis runs along starth from startw to endw.
        /// </summary>
        float startw, endw, starth, endh;
        int sizeint;
        /// <summary>
        /// Pixels per cylinder, the panel width divided by the size box value; with a 900-pixel
        /// span and size 200 it is 4.5, so cylinder 53 sits at x = 53 × 4.5 + 100 = 338.5.
        /// </summary>
        float unit;
        TextBox size, queue, current;
        Button ok;
        Label queuelabel, sizelabel, currentlabel;
        string[] queuearr;
        /// <summary>
        /// Head position parsed from the current box, kept for drawing its tick.
        /// </summary>
        int currplace;
        bool execute = false;
        List<line> lines = new List<line>();
        int distance = 0;
        public FCFS()
        {
            this.WindowState = FormWindowState.Maximized;
            this.Load += new EventHandler(Form1_Load);
            this.Paint += Form1_Paint;
        }
        private void Form1_Paint(object sender, PaintEventArgs e)
        {
            DrawDoubleBuffer(e.Graphics);
        }
        private void Form1_Load(object sender, EventArgs e)
        {
            startw = 100;
            // The panel leaves a 100-pixel margin left, right and bottom, and 200 pixels at the
            // top for the input boxes.
            endw = ClientSize.Width - 100;
            starth = 200;
            endh = ClientSize.Height - 100;
            off = new Bitmap(ClientSize.Width, ClientSize.Height);
            size = new TextBox();
            size.Location = new Point(100, 10);
            size.Size = new Size(200, 20);
            size.Text = "200";
            Controls.Add(size);
            queue = new TextBox();
            queue.Location = new Point(100, 100);
            queue.Size = new Size(200, 20);
            queue.Text = "98 183 37 122 14 124 65 67";
            Controls.Add(queue);
            current = new TextBox();
            current.Location = new Point(100, 50);
            current.Size = new Size(200, 20);
            current.Text = "53";
            Controls.Add(current);
            ok = new Button();
            ok.Location = new Point(500, 50);
            ok.Text = "OK";
            Controls.Add(ok);
            ok.MouseClick += Ok_MouseClick;
            sizelabel = new Label();
            sizelabel.BackColor = Color.White;
            sizelabel.Location = new Point(10, 10);
            sizelabel.Size = new Size(50, 20);
            sizelabel.Text = "Size";
            Controls.Add(sizelabel);
            currentlabel = new Label();
            currentlabel.BackColor = Color.White;
            currentlabel.Location = new Point(10, 50);
            currentlabel.Size = new Size(50, 20);
            currentlabel.Text = "Current";
            Controls.Add(currentlabel);
            queuelabel = new Label();
            queuelabel.BackColor = Color.White;
            queuelabel.Location = new Point(10, 100);
            queuelabel.Size = new Size(50, 20);
            queuelabel.Text = "Queue";
            Controls.Add(queuelabel);
            this.Text = "FCFS Disk Scheduling";
            DrawDoubleBuffer(this.CreateGraphics());
        }
        private void DrawScene(Graphics g)
        {
            g.Clear(Color.White);
            g.FillRectangle(Brushes.Beige, startw, starth, endw - startw, endh - starth);
            g.DrawLine(Pens.Black, startw, starth, endw, starth);
            if (execute)
            {
                // CalcPath sets execute only once every box has parsed, so queuearr is set and parses
                // here.
                int count = queuearr.Count();
                g.DrawLine(Pens.Red, currplace * unit + startw, starth - 10, currplace * unit + startw, starth + 10);
                g.DrawString(currplace.ToString(), DefaultFont, Brushes.Black, currplace * unit + startw - 5, starth - 25);
                g.DrawString("Total seek distance = " + distance, DefaultFont, Brushes.Black, startw, endh);
                // The end ticks sit at startw and at endw, and the right one is labelled size
                // minus one.
                g.DrawLine(Pens.Red, 0 * unit + startw, starth - 10, 0 * unit + startw, starth + 10);
                g.DrawString("0", DefaultFont, Brushes.Black, 0 * unit + startw - 5, starth - 25);
                g.DrawLine(Pens.Red, sizeint * unit + startw, starth - 10, sizeint * unit + startw, starth + 10);
                g.DrawString((sizeint - 1).ToString(), DefaultFont, Brushes.Black, sizeint * unit + startw - 5, starth - 25);
                for (int i = 0; i < count; i++)
                {
                    int place = int.Parse(queuearr[i]);
                    g.DrawLine(Pens.Red, place * unit + startw, starth - 10, place * unit + startw, starth + 10);
                    g.DrawString(queuearr[i], DefaultFont, Brushes.Black, place * unit + startw - 5, starth - 25);
                }
                AdjustableArrowCap cap = new AdjustableArrowCap(5, 5);
                Pen arrowPen = new Pen(Color.Green, 2);
                arrowPen.CustomEndCap = cap;
                for (int i = 0; i < lines.Count; i++)
                {
                    g.DrawLine(arrowPen, lines[i].s, lines[i].e);
                    // Dots at both ends of each arrow mark the cylinders visited.
                    g.FillEllipse(Brushes.Green, lines[i].s.X - 3, lines[i].s.Y - 3, 6, 6);
                    g.FillEllipse(Brushes.Green, lines[i].e.X - 3, lines[i].e.Y - 3, 6, 6);
                }
                arrowPen.Dispose();
                cap.Dispose();
            }
        }
        private void DrawDoubleBuffer(Graphics g)
        {
            Graphics g2 = Graphics.FromImage(off);
            DrawScene(g2);
            g2.Dispose();
            g.DrawImage(off, 0, 0);
        }
        void CalcPath()
        {
            // Cleared before parsing and set at the end, so a parse failure draws no partly rebuilt
            // state.
            execute = false;
            sizeint = int.Parse(size.Text);
            // Split on spaces, dropping the empty entries that repeated or trailing spaces give.
            queuearr = queue.Text.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            unit = (endw - startw) / sizeint;
            lines = new List<line>();
            distance = 0;
            int count = queuearr.Count();
            // Splits the panel height into count + 2 rows, so move i runs from row i + 1 to row i
            // + 2 and the last arrow ends above the bottom, where the total is printed; with 8
            // requests each row is a tenth of the panel, remainder dropped by integer division.
            int gap = (int)(endh - starth) / (count + 2);
            int head = int.Parse(current.Text);
            currplace = head;
            for (int i = 0; i < count; i++)
            {
                int target = int.Parse(queuearr[i]);
                // With the default head 53 and queue 98 183 37 122 14 124 65 67 the moves are 45,
                // 85, 146, 85, 108, 110, 59 and 2, for a total of 640.
                distance += Math.Abs(target - head);
                line thisline = new line();
                thisline.s = new Point((int)(head * unit + startw), (int)(starth + (i + 1) * gap));
                thisline.e = new Point((int)(target * unit + startw), (int)(starth + (i + 2) * gap));
                // The next move starts where this one ended, so the segments form one connected
                // path.
                head = target;
                lines.Add(thisline);
            }
            execute = true;
        }
        private void Ok_MouseClick(object sender, EventArgs e)
        {
            // A box that does not parse leaves execute false, so only the background is drawn.
            try
            {
                CalcPath();
            }
            catch (FormatException)
            {
                MessageBox.Show("Please Enter Integer Values In Size, Current And Queue Boxes");
            }
            DrawDoubleBuffer(this.CreateGraphics());
        }
    }
}
