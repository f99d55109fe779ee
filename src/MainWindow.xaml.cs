/*
 * Builds the launcher's main window. On construction it shows the assembly's major.minor version,
 * swaps in any staged .patch copies of psobb.exe and unseen.dll, seeds missing settings in the
 * registry, and fills the news list from downloaded JSON. If the download or parsing fails, it
 * falls back to one item holding the raw text. The button handlers exit, open an invite link, show
 * the options dialog while this window is hidden, or start psobb and shut the launcher down.
 * Clicking a news item opens its link, but only when that link is an absolute http or https
 * address.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;

using System.Diagnostics;
using Microsoft.Win32;
using System.Collections.ObjectModel;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Reflection;
using System.Windows.Controls.Primitives;
using System.IO;
using System.Net;

namespace Launcher
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();

            Assembly assembly = Assembly.GetExecutingAssembly();

            Version.Content = string.Format("Unseen Launcher {0}.{1}", assembly.GetName().Version.Major, assembly.GetName().Version.Minor);

            try
            {
                // An exception from the first file skips patching the second and shows a message,
                // but construction still goes on to the registry and news steps.
                PatchExecutable("psobb.exe");
                PatchExecutable("unseen.dll");
            }
            catch(Exception ex)
            {
                MessageBox.Show("Could not update one or more files\n"+ex.Message, "Patch", MessageBoxButton.OK, MessageBoxImage.Hand);
            }

            RegEdit RegEdit = new RegEdit();

            RegEdit.InitalizeRegistry();

            
            // These are declared outside the try so the fallback item can show whatever text
            // arrived before a failure; both stay empty if the first download fails.
            String result = "";
            String date_result = "";

            try
            {
                using (WebClient downloader = new WebClient())
                {
                    result = downloader.DownloadString("data/news/body.txt");
                    date_result = downloader.DownloadString("data/news/date.txt");

                    // If parsing fails, control lands in the catch below with result already set,
                    // so the fallback item shows the raw body text.
                    var JsonNews = Launcher.Util.Json.Deserialize<ObservableCollection<News>>(result);
                    newsListView.ItemsSource = JsonNews;
                }
            }
            catch (Exception ex)
            {
                ObservableCollection<News> errorOutput = new ObservableCollection<News>
                {
                    new News {
                        Title="Unseen Update",
                        Date=date_result,
                        Body=result,
                        Link= "https://news.example/"
                    }
                };
                newsListView.ItemsSource = errorOutput;
            }
        }

        /// <summary>
        /// Replaces fileName with fileName.patch when the patch exists and its bytes differ, moving
        /// the current file aside to fileName.old. Any .old left from an earlier run is deleted
        /// first, because File.Move fails when its destination exists. Failed deletes and moves are
        /// ignored, but a failing copy propagates to the caller.
        /// </summary>
        private void PatchExecutable(string fileName)
        {
            bool updateNeeded = false;

            if(File.Exists(fileName + ".old"))
            {
                try
                {
                    File.Delete(fileName + ".old");
                }
                catch
                {

                }
            }
            if (File.Exists(fileName+".patch"))
            {
                // CompareFiles also returns false when either file cannot be opened, so a missing
                // fileName with a present patch leads to a copy.
                if(FileComparer.CompareFiles(fileName + ".patch", fileName))
                {
                    updateNeeded = false;
                }
                else
                {
                    updateNeeded = true;
                }
            }

            if (updateNeeded)
            {
                if (File.Exists(fileName))
                {
                    try
                    {
                        File.Move(fileName, fileName + ".old");
                    }
                    catch
                    {

                    }
                }
                // Overwrite is true so the copy still succeeds when the move above failed and
                // fileName is still there.
                File.Copy(fileName + ".patch", fileName, true);
            }
        }

        private void Exit_Click(object sender, RoutedEventArgs e)
        {
            Application.Current.Shutdown(0);
        }

        private void Website_Click(object sender, RoutedEventArgs e)
        {
            Process process = new Process();
            process.StartInfo.FileName = "https://discord.gg/INVITE_CODE_PLACEHOLDER";

            try
            {
                process.Start();
            }
            catch
            { }
        }

        private void Options_Click(object sender, RoutedEventArgs e)
        {
            OptionsWindow window = new OptionsWindow();
            window.Owner = this;
            // ShowDialog blocks until the options window closes; this window is then shown again.
            this.Hide();
            window.ShowDialog();
            this.Show();
        }

        private void Start_Click(object sender, RoutedEventArgs e)
        {
            Process process = new Process();
            process.StartInfo.FileName = "psobb";

            try
            {
                process.Start();
                // Shutdown runs only after Start succeeds, so a failed start leaves the launcher
                // open without any message.
                Application.Current.Shutdown(0);
            }
            catch
            {

            }
        }

        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
            {
                this.DragMove();
            }
        }

        private void DockPanel_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The cast assumes the clicked panel's DataContext is a News item.
            News item = (News)((DockPanel)sender).DataContext;

            Uri linkUri;
            // Blank, relative or non-http links, such as file paths, are ignored rather than
            // passed to the shell.
            if (!string.IsNullOrWhiteSpace(item.Link)
                && Uri.TryCreate(item.Link.Trim(), UriKind.Absolute, out linkUri)
                && (linkUri.Scheme == Uri.UriSchemeHttp || linkUri.Scheme == Uri.UriSchemeHttps))
            {
                Process process = new Process();
                process.StartInfo.FileName = linkUri.AbsoluteUri;

                try
                {
                    process.Start();
                }
                catch
                { }
            }
        }

        private void NewsListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }
    }
}
