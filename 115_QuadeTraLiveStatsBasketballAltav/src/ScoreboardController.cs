/*
 * Shows scoreboard web pages full-screen on the secondary monitors, one ScoreboardDisplay per
 * non-primary screen. The list of displays is built at construction and refreshed whenever display
 * settings change. UpdateScoreboards gives the i-th page to the i-th display, and each display
 * opens, retargets or closes a borderless window that hosts a Chromium browser. Every access to
 * the list holds syncLock, and window work goes through the WPF dispatcher. Dispose only unhooks
 * the system event, so CloseScoreboards is what closes the windows.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using CefSharp.Wpf;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Scoreboard;
using QuadeTra.LiveStats.Basketball.Altavel.WinDesktopApp.Infrastructure.Cef;
using QuadeTra.LiveStats.Core.Extensions;
using Microsoft.Win32;
using CefSharp;
using QuadeTra.LiveStats.CefSharp;

namespace QuadeTra.LiveStats.Basketball.Altavel.WinDesktopApp
{
    /// <summary>
    /// BEWARE: the MSDN documentation states that all WPF windows and controls have thread affinity.
    /// This means that the windows are bound to the UI thread that they are created on.
    /// https://msdn.microsoft.com/en-us/library/ms750509(v=vs.110).aspx
    /// </summary>
    public sealed class ScoreboardController : IScoreboardController, IDisposable
    {
        private readonly object syncLock = new object();

        /// <summary>
        /// True when at least one secondary screen was found at the last refresh.
        /// </summary>
        public bool CanShowScoreboard
        {
            get
            {
                return scoreboardDisplays.Count > 0;
            }
        }

        private readonly System.Collections.Generic.List<ScoreboardDisplay> scoreboardDisplays;
        private readonly string scoreboardServiceUrl;

        public ScoreboardController(string scoreboardServiceUrl)
        {
            this.scoreboardServiceUrl = scoreboardServiceUrl;
            this.scoreboardDisplays = new System.Collections.Generic.List<ScoreboardDisplay>();

            this.RefreshAvailableDisplaysList();

            SystemEvents.DisplaySettingsChanged += SystemEvents_DisplaySettingsChanged;
        }

        private void RefreshAvailableDisplaysList()
        {
            lock (this.syncLock)
            {
                // IsScreenAvailable is true for a display with no window, so only displays whose
                // open window lost its screen are removed; their windows are closed first.
                this.scoreboardDisplays.Where(s => !s.IsScreenAvailable()).ToList()
                    .ForEach(rs => { rs.ShutDown(); this.scoreboardDisplays.Remove(rs); });

                var secondaryScreens = Screen.AllScreens.Where(s => !s.Primary).ToArray();

                // New displays are added only for indexes past the current count, so existing
                // displays keep the screen they were created for. For example, one display and two
                // secondary screens add a single display, for index 1.
                for (var i = 0; i < secondaryScreens.Length; i++)
                {
                    if (i >= this.scoreboardDisplays.Count)
                    {
                        this.scoreboardDisplays.Add(new ScoreboardDisplay(secondaryScreens[i], this.scoreboardServiceUrl));
                    }
                }
            }
        }

        public ScoreboardPage[] GetScoreboards()
        {
            lock (this.syncLock)
            {
                // Pages come back in display order, and a display without a window reports None.
                return this.scoreboardDisplays.Select(s => s.Page).ToArray();
            }
        }

        public void UpdateScoreboards(string fixtureId, ScoreboardPage[] scoreboardPages)
        {
            lock (this.syncLock)
            {
                // Pages beyond the number of displays are dropped, and if there are fewer pages
                // than displays, the later displays are left unchanged.
                for (var i = 0; i < scoreboardPages.Length; i++)
                {
                    if (i >= this.scoreboardDisplays.Count)
                    {
                        return; 
                    }

                    this.scoreboardDisplays[i].ChangePage(fixtureId, scoreboardPages[i]);
                }
            }
        }

        private void SystemEvents_DisplaySettingsChanged(object sender, EventArgs e)
        {
            this.RefreshAvailableDisplaysList();
        }

        public void CloseScoreboards()
        {
            lock (this.syncLock)
            {
                foreach (var scoreboard in this.scoreboardDisplays)
                {
                    // The displays stay in the list, so a later UpdateScoreboards can open their
                    // windows again.
                    scoreboard.ShutDown();
                }
            }
        }

        public void Dispose()
        {
            // Unhooking the static event matters because SystemEvents would otherwise keep this
            // instance alive and keep calling it.
            SystemEvents.DisplaySettingsChanged -= SystemEvents_DisplaySettingsChanged;
        }

        /// <summary>
        /// Binds one secondary screen to at most one scoreboard window, and keeps track of the page
        /// and fixture that window is showing.
        /// </summary>
        private class ScoreboardDisplay
        {
            public ScoreboardPage Page { get; private set; }

            private string fixtureId;
            private Window window;
            private readonly Screen screen;
            private readonly string scoreboardServiceUrl;

            public ScoreboardDisplay(Screen screen, string scoreboardServiceUrl)
            {
                this.scoreboardServiceUrl = scoreboardServiceUrl;
                this.screen = screen;
            }

            public bool IsScreenAvailable()
            {
                // A display with no window counts as available, so a refresh never removes it even
                // when its screen is gone.
                return this.window == null || Screen.AllScreens.Contains(this.screen);
            }

            public void ChangePage(string fixtureId, ScoreboardPage page)
            {
                // An unchanged page of the same fixture returns here, so the address is not
                // reloaded.
                if (page == this.Page && fixtureId == this.fixtureId)
                {
                    return;
                }

                // Page is stored before any window work because ConstructScoreboardPageUrl builds
                // the address from Page rather than from its argument.
                this.Page = page;
                this.fixtureId = fixtureId;

                if (window != null)
                {
                    //the window still exists. Check that the screen is still available
                    if (!Screen.AllScreens.Contains(screen))
                    {
                        //the scoreboard screen is no longer available. Close the window
                        this.ShutDown();
                        return;
                    }

                    //refresh the window content
                    if (page != ScoreboardPage.None)
                    {
                        // Invoke runs the change on the UI thread that owns the window and waits
                        // for it to finish before returning.
                        System.Windows.Application.Current.Dispatcher.Invoke(
                            () =>
                            {
                                (this.window.Content as ChromiumWebBrowser).Address = ConstructScoreboardPageUrl(fixtureId);
                            });
                        return;
                    }
                }

                if (page == ScoreboardPage.None)
                {
                    //the scoreboard is to be turned off. Close the window if there is one.
                    this.ShutDown();
                    return;
                }

                //open the scoreboard window
                System.Windows.Application.Current.Dispatcher.Invoke(
                    () =>
                        {
                            var browser = new ChromiumWebBrowser
                                          {
                                              MenuHandler = new CefSharpInitializer.CustomContextHandler(),
                                              DownloadHandler = new ChromiumDownloadHandler()
                                          };
                            var bounds = this.screen.WorkingArea;

                            // The window takes the screen's working area, has no border and no
                            // taskbar button, and its only content is the browser.
                            this.window = new Window
                                          {
                                              WindowStartupLocation = WindowStartupLocation.Manual,
                                              WindowStyle = WindowStyle.None,
                                              ResizeMode = ResizeMode.NoResize,
                                              ShowInTaskbar = false,
                                              Left = bounds.Left,
                                              Top = bounds.Top,
                                              Width = bounds.Width,
                                              Height = bounds.Height,
                                              Content = browser,
                                          };

                            // If the window is closed by any route, the display's state is reset,
                            // so the next ChangePage opens a new window.
                            this.window.Closed += (sender, args) =>
                                                  {
                                                      this.window = null;
                                                      this.Page = ScoreboardPage.None;
                                                  };
                            browser.Focus();
                            // Setting the main window as the owner makes the scoreboard close
                            // along with it and stay above it.
                            this.window.Owner = System.Windows.Application.Current.MainWindow;
                            this.window.Show();
                            this.window.WindowState = WindowState.Maximized;

                            // The address is set last, after the window is shown and maximized.
                            browser.Address = ConstructScoreboardPageUrl(fixtureId);
                        });
            }

            public void ShutDown()
            {
                if (this.window == null)
                {
                    return;
                }

                // The window is closed and cleared on the UI thread, and Page is reset to None
                // once Invoke returns.
                System.Windows.Application.Current.Dispatcher.Invoke(
                    () =>
                    {
                        this.window.Close();
                        this.window = null;
                    });
                this.Page = ScoreboardPage.None;
            }

            private string ConstructScoreboardPageUrl(string fixtureId)
            {
                switch (Page)
                {
                    case ScoreboardPage.None:
                        return string.Empty;

                    case ScoreboardPage.Players:
                        // The route number picks the page: Players 1, Teams 2, Leaders 3.
                        // For fixture "42", Players gives "{service
                        // url}/index.html#/scoreboard/1/42".
                        return String.Format("{0}/index.html#/scoreboard/1/{1}", scoreboardServiceUrl, fixtureId);

                    case ScoreboardPage.Teams:
                        return String.Format("{0}/index.html#/scoreboard/2/{1}", scoreboardServiceUrl, fixtureId);

                    case ScoreboardPage.Leaders:
                        return String.Format("{0}/index.html#/scoreboard/3/{1}", scoreboardServiceUrl, fixtureId);
                }
                // Reached for any page value that is not handled above.
                throw new NotSupportedException(string.Format("Scoreboard page {0} is not supported", Page));
            }
        }
    }
}
