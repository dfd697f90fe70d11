/*
 * Keeps a list of names with their groups, shown as rows of the list box LstSample and mirrored in
 * two parallel lists, listeuser and listegroup. The constructor loads both lists from isolated
 * storage and fills the rows from them, and the add and remove buttons change rows and lists
 * together. Pressing Back writes both lists out and ends the app. An app bar button starts or
 * stops a timer that steps the selection through the rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.IO.IsolatedStorage;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;

namespace DradaRia
{
    public partial class MainPage : PhoneApplicationPage
    {
        private readonly DispatcherTimer _timer;
        /// <summary>
        /// Row the next tick selects and scrolls to; it wraps back to 0.
        /// </summary>
        private int _index;
        private bool _isStart;
        /// <summary>
        /// Entry i of listeuser and entry i of listegroup belong to row i of LstSample, so every
        /// change must touch both lists at the same index.
        /// </summary>
        public List<string> listeuser = new List<string>();
        public List<string> listegroup = new List<string>();
        // Constructor
        public MainPage()
        {
            InitializeComponent();

            _timer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(1500) };
            _timer.Tick += timer_Tick;
            oku();
        }
        private void DoScroll(object sender, EventArgs e)
        {
            ToggleScrolling();
        }
        /// <summary>
        /// Swaps the first app bar button between play and pause by its current text; any other
        /// text leaves it unchanged.
        /// </summary>
        private void ChangeIcon()
        {
            var button = (ApplicationBarIconButton)ApplicationBar.Buttons[0];
            if (button.Text == "play")
            {
                button.Text = "pause";
                button.IconUri = new Uri("/Images/pause.png", UriKind.Relative);
            }
            else if (button.Text == "pause")
            {
                button.Text = "play";
                button.IconUri = new Uri("/Images/play.png", UriKind.Relative);
            }
        }
        private void ToggleScrolling()
        {
            if (!_isStart)
            {
                _timer.Start();
                _isStart = !_isStart;
            }
            else
            {
                _isStart = !_isStart;
                _timer.Stop();
            }
            ChangeIcon();
        }

        /// <summary>
        /// With three rows and _index at 0, ticks select rows 0, 1 and 2; on row 2 the list scrolls
        /// back to row 0 and _index restarts at 0.
        /// </summary>
        void timer_Tick(object sender, EventArgs e)
        {
            if (LstSample.Items.Count == 0)
                return;
            // Rows may have been removed since the last tick, leaving _index past the end.
            if (_index >= LstSample.Items.Count)
                _index = 0;
            LstSample.ScrollIntoView(LstSample.Items[_index]);
            LstSample.SelectedIndex = _index;
            if (_index < LstSample.Items.Count - 1)
            {
                _index++;
            }
            else
            {
                LstSample.ScrollIntoView(LstSample.Items[0]);
                _index = 0;
            }
        }

        private void listeyaz() 
        {
                var store = IsolatedStorageFile.GetUserStoreForApplication();
                // FileMode.Create replaces any earlier file, and one line per entry keeps the two
                // files aligned by line number.
                using (StreamWriter sw = new StreamWriter(store.OpenFile("myFileuser.txt", FileMode.Create, FileAccess.Write)))
                {
                    for (var i = 0; i < listeuser.Count; i++)
                    {
                        sw.WriteLine(listeuser[i]);
                    }
                }
                using (StreamWriter sw = new StreamWriter(store.OpenFile("myFilegroup.txt", FileMode.Create, FileAccess.Write)))
                {
                    for (var i = 0; i < listegroup.Count; i++)
                    {
                        sw.WriteLine(listegroup[i]);
                    }
                }
                // Back navigation was cancelled, so the app is ended here once both files are
                // written.
                App.Current.Terminate();
           
        }

        private void oku() 
        {
            var store = IsolatedStorageFile.GetUserStoreForApplication();
            if (store.FileExists("myFileuser.txt"))
            {
                using (var sr = new StreamReader(store.OpenFile("myFileuser.txt", FileMode.Open, FileAccess.Read)))
                {
                    // Peek returns -1 at the end of the stream.
                    while (sr.Peek() > -1)
                    {
                        listeuser.Add(sr.ReadLine());
                    }
                }
            }
            if (store.FileExists("myFilegroup.txt"))
            {
                using (var sr = new StreamReader(store.OpenFile("myFilegroup.txt", FileMode.Open, FileAccess.Read)))
                {
                    while (sr.Peek() > -1)
                    {
                        listegroup.Add(sr.ReadLine());
                    }
                }
            }
            for (var i = 0; i < listeuser.Count; i++)
            {
                LstSample.Items.Add(new SampleData { Name = listeuser[i], ImagePath = "/Images/user.png",Group=listegroup[i] });
            }
        }
        protected override void OnBackKeyPress(CancelEventArgs e) 
        {
            // Cancelling stops the page from closing before listeyaz has saved the lists.
            e.Cancel = true;
            listeyaz();
        }

        private void btnekle_Click(object sender, RoutedEventArgs e)
        {
            LstSample.Items.Add(new SampleData
            {
                Name = tb1.Text,
                ImagePath = "/Images/user.png",
                Group = tb2.Text
            });
            listeuser.Add(tb1.Text);
            listegroup.Add(tb2.Text);
        }

        private void btncikar_Click(object sender, RoutedEventArgs e)
        {
            // The index is read before removal; with no selection it is -1 and the lists are left
            // alone.
            var index = LstSample.SelectedIndex;
            LstSample.Items.Remove(LstSample.SelectedItem);
            if (index >= 0 && index < listeuser.Count && index < listegroup.Count)
            {
                listeuser.RemoveAt(index);
                listegroup.RemoveAt(index);
            }
        }
                       
    }
}
