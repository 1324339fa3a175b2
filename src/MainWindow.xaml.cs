/*
 * A WPF window plays a guessing game by driving a GuessingGameWF workflow. The first click or
 * construction creates and runs the workflow, and each click re-runs it, reads its first bookmark,
 * and fills the shared GuessingObject with the typed guess and the on-screen seconds counter. It
 * then resumes that bookmark with the object and shows the object's messageFromWF. A
 * DispatcherTimer adds one to the counter each second. The workflow's Completed callback clears
 * running, which blocks further guesses and stops the timer.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Threading;
using System.Activities;
using GuessingGame;
using System.Windows.Threading;

namespace GuessingGameApp
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        WorkflowApplication application;
        bool running = true;
        bool isstart = true;
        GuessingObject obj = new GuessingObject();
        DispatcherTimer timer;
        public MainWindow()
        {
            InitializeComponent();
            createWorkflowApplication();
        }

        private WorkflowApplication createWorkflowApplication()
        {
            // While isstart is true a new workflow instance is built; otherwise the existing one
            // is only run again.
            if (isstart){
                application = new WorkflowApplication(new GuessingGameWF());
               
                application.Completed = (e1) =>
                {
                    running = false;
                };
                isstart = false;
                application.Run();
                // The UI thread waits one second after the first Run so the workflow can create
                // the bookmark that GetBookmarks()[0] reads.
                System.Threading.Thread.Sleep(new TimeSpan(0, 0, 1));
                
                return application;
            }
            else
            {
                application.Run();
                return application;
            }
        }

        private void button1_Click(object sender, RoutedEventArgs e)
        {
            if (running)
            {
                WorkflowApplication application = createWorkflowApplication();
                // GetBookmarks()[0] throws if the workflow has no bookmark yet.
                string bookmarkName = application.GetBookmarks()[0].BookmarkName;
                // An empty or non-numeric guess ends the handler before the workflow is resumed.
                if (!int.TryParse(txtFromUser.Text, out int number))
                {
                    return;
                }
                obj.numberFromUser = number;
                obj.Second = int.Parse(textBlock1.Text);

                application.ResumeBookmark(bookmarkName, obj);
                // The reply is read from obj after a one-second wait, since the workflow writes
                // messageFromWF into that same object.
                System.Threading.Thread.Sleep(new TimeSpan(0, 0, 1));
                lbmsg.Content = obj.messageFromWF;
                if (!running)
                {
                    timer.Stop();
                }
            }
           
        }

        private void OnTextBlockLoaded(object sender, RoutedEventArgs e)
        {
            timer = new DispatcherTimer();
            timer.Interval = new TimeSpan(0, 0, 1);  //  set interval value to 1 seconds
            timer.Tick += new EventHandler(timer_Tick);
            timer.Start();

            
        }

        void timer_Tick(object sender, EventArgs e)
        {
               // This parse needs textBlock1 to hold an integer; restart puts it back to "0".
               textBlock1.Text = (int.Parse(textBlock1.Text) + 1).ToString();
               
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
           
        }

        private void btnRestart_Click(object sender, RoutedEventArgs e)
        {
               // Setting isstart makes the next click create a new workflow instead of reusing the
               // finished one.
               isstart = true;
               running = true;
               textBlock1.Text = "0";
               if (timer != null)
               {
                   timer.Start();
               }
        }

    }
}
