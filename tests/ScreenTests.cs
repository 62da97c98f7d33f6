/*
 * xUnit tests for the program's WinForms screens. Each test opens a screen at the working-area
 * size, fills its text boxes through reflection, then presses Done or calls the FCFS Ok handler,
 * and reads private fields back to check the results. Press closes every other open form, so a
 * message box counts as a reported error and does not block the test. Parallel runs are turned off
 * because one test's Press would close another test's forms. The last test runs the built assembly
 * with no arguments and checks that it prints usage text and exits with a nonzero code.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace OS2_Project.Tests
{
    /// <summary>
    /// Drives each screen as the program builds it: Show runs Load, the boxes are set, the button
    /// is pressed, and the form's own fields are read back.
    /// </summary>
    public class ScreenTests
    {
        static object Get(object Owner, string Name)
        {
            // A misspelt name makes GetField return null, so the test fails with a
            // NullReferenceException.
            return Owner.GetType().GetField(Name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Owner);
        }
        static T Open<T>() where T : Form, new()
        {
            T MyForm = new T();
            // The size is set before Show, so Load already sees the final size.
            MyForm.Size = Screen.PrimaryScreen.WorkingArea.Size;
            MyForm.Show();
            return MyForm;
        }
        static void SetBox(Form MyForm, string Name, string Text)
        {
            ((TextBox)Get(MyForm, Name)).Text = Text;
        }
        /// <summary>
        /// Runs Click. A timer closes any message box it opens; returns whether one was open.
        /// </summary>
        static bool Press(Form MyForm, Action Click)
        {
            bool Shown = false;
            // This is a WinForms timer, so its ticks arrive through the UI message loop. A modal
            // message box opened by Click runs that loop, the tick closes the box, and Click
            // returns. With no box, the loop never runs, so Shown stays false.
            Timer Closer = new Timer();
            Closer.Interval = 300;
            Closer.Tick += (sender, e) =>
            {
                // ToList takes a copy first, because closing a form changes OpenForms during the
                // loop.
                foreach (Form Other in Application.OpenForms.Cast<Form>().Where(f => f != MyForm).ToList())
                {
                    Shown = true;
                    Other.Close();
                }
            };
            Closer.Start();
            Click();
            // Disposing stops the timer, so a late tick cannot close forms for a later test.
            Closer.Dispose();
            return Shown;
        }
        static bool PressDone(Form MyForm)
        {
            return Press(MyForm, () => MyForm.Controls.OfType<Button>().First(b => b.Text == "Done").PerformClick());
        }
        static bool PressOk(FCFS MyForm)
        {
            // The private handler gets a null sender and EventArgs.Empty. Invoke wraps any
            // exception it throws in TargetInvocationException.
            return Press(MyForm, () => typeof(FCFS).GetMethod("Ok_MouseClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(MyForm, new object[] { null, EventArgs.Empty }));
        }

        /// <summary>
        /// The second case adds a double space and a trailing space to check that parsing tolerates
        /// them. From 53 the moves are 45+85+146+85+108+110+59+2=640, one drawn line per request.
        /// </summary>
        [Theory]
        [InlineData("98 183 37 122 14 124 65 67")]
        [InlineData("98 183  37 122 14 124 65 67 ")]
        public void FcfsDrawsTheDefaultQueue(string Queue)
        {
            FCFS MyForm = Open<FCFS>();
            SetBox(MyForm, "queue", Queue);
            Assert.False(PressOk(MyForm));
            IList Lines = (IList)Get(MyForm, "lines");
            Assert.Equal(640, (int)Get(MyForm, "distance"));
            Assert.Equal(8, Lines.Count);
            Assert.Equal((int)(53 * (float)Get(MyForm, "unit") + (float)Get(MyForm, "startw")), ((Point)Get(Lines[0], "s")).X);
            MyForm.Close();
        }

        [Theory]
        [InlineData("size", "abc")]
        [InlineData("queue", "98 x")]
        public void FcfsStillDrawsAfterBadInput(string Box, string Text)
        {
            FCFS MyForm = Open<FCFS>();
            SetBox(MyForm, Box, Text);
            Assert.True(PressOk(MyForm));
            Assert.False((bool)Get(MyForm, "execute"));
            MyForm.Close();
        }

        /// <summary>
        /// With one frame, 1 2 1 1 3 gives fault, fault, fault, hit, fault, which is 4. The
        /// Processes check assumes single spaces between references.
        /// </summary>
        [Theory]
        [InlineData("3", "1 2 3 4 2 1 5 6 2 1 2 3 7 6 3 2 1 2 3 6", 11)]
        [InlineData("1", "1 2 1 1 3", 4)]
        public void OptimalCountsOptimalPageFaults(string Frames, string References, int Faults)
        {
            Optimal MyForm = Open<Optimal>();
            SetBox(MyForm, "NumberOfFramesBox", Frames);
            SetBox(MyForm, "ReferenceStringBox", References);
            Assert.False(PressDone(MyForm));
            Assert.Equal(Faults, (int)Get(MyForm, "PageFaultCounter"));
            Assert.Equal(References.Split(' ').Length, ((IList)Get(MyForm, "Processes")).Count);
            MyForm.Close();
        }

        /// <summary>
        /// Both cases should show a message box and leave Execute false: -1 frames, and a reference
        /// that is not a number.
        /// </summary>
        [Theory]
        [InlineData("-1", "1 2 3")]
        [InlineData("3", "1 x 3")]
        public void OptimalRefusesBadInput(string Frames, string References)
        {
            Optimal MyForm = Open<Optimal>();
            SetBox(MyForm, "NumberOfFramesBox", Frames);
            SetBox(MyForm, "ReferenceStringBox", References);
            Assert.True(PressDone(MyForm));
            Assert.False((bool)Get(MyForm, "Execute"));
            MyForm.Close();
        }

        [Fact]
        public void WorstFitPlacesTheDefaults()
        {
            WorstFit MyForm = Open<WorstFit>();
            // With the default boxes, pressing Done shows no message box.
            Assert.False(PressDone(MyForm));
            List<PartitionClass> Partitions = (List<PartitionClass>)Get(MyForm, "Partitions");
            Assert.Equal(new[] { 0, 2 }, Partitions[4].MyProcesses.Select(p => p.Index));
            Assert.Equal(new[] { 1 }, Partitions[1].MyProcesses.Select(p => p.Index));
            Assert.Equal(new[] { 100, 83, 200, 300, 276 }, Partitions.Select(p => p.SizeRemaining));
            string UnAdded = (string)Get(MyForm, "UnAdded");
            Assert.Contains("Process Number: 4 is going to wait", UnAdded);
            Assert.Contains("Process Number: 5 can not be added", UnAdded);
            MyForm.Close();
        }

        [Fact]
        public void WorstFitRefusesMissingSizes()
        {
            WorstFit MyForm = Open<WorstFit>();
            SetBox(MyForm, "SizeOfProcessesBox", "212 417 112 426");
            Assert.True(PressDone(MyForm));
            Assert.False((bool)Get(MyForm, "Execute"));
            MyForm.Close();
        }

        [Fact]
        public void StartWithoutScreenPrintsUsage()
        {
            ProcessStartInfo Info = new ProcessStartInfo("mono", "\"" + typeof(FCFS).Assembly.Location + "\"");
            Info.UseShellExecute = false;
            Info.RedirectStandardOutput = true;
            Process Start = Process.Start(Info);
            // Output is read to the end before WaitForExit, so a full pipe cannot leave both sides
            // waiting.
            string Output = Start.StandardOutput.ReadToEnd();
            Start.WaitForExit();
            Assert.Contains("Usage: OS2_Project.exe FCFS|Optimal|WorstFit", Output);
            Assert.NotEqual(0, Start.ExitCode);
        }
    }
}
