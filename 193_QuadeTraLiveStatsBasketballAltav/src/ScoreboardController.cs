/*
 * Shows scoreboard pages in borderless full-screen browser windows on the non-primary monitors,
 * with one display entry per secondary screen. The controller keeps the display list under one
 * lock and rebuilds it at construction and whenever Windows reports a display settings change. The
 * i-th requested page goes to the i-th display. Each display opens, retargets or closes its WPF
 * window on the application dispatcher, building the address from the service URL, the page kind
 * and the fixture id.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows;
using CefSharp.Wpf;
using QuadeTra.LiveStats.Basketball.DataContracts.Scoreboard;
using QuadeTra.LiveStats.Basketball.Altavan.WinDesktopApp.Infrastructure.Cef;
using QuadeTra.LiveStats.CefSharp;
using QuadeTra.Logging;
using QuadeTra.LiveStats.Core.Extensions;
using Microsoft.Win32;
using Screen = System.Windows.Forms.Screen;

namespace QuadeTra.LiveStats.Basketball.Altavan.WinDesktopApp {
	public sealed class ScoreboardController : IScoreboardController, IDisposable {
		private static readonly ILogger Logger = LoggerManager.GetLogger<ScoreboardController>();

		private readonly object syncLock = new object();
		private readonly List<ScoreboardDisplay> scoreboardDisplays;
		private readonly string scoreboardServiceUrl;

		/// <summary>
		/// True once at least one secondary screen has a display entry; no window needs to be open.
		/// </summary>
		public bool CanShowScoreboard {
			get {
				lock (syncLock) {
					return scoreboardDisplays.Count > 0;
				}
			}
		}

		public ScoreboardController(string scoreboardServiceUrl) {
			this.scoreboardServiceUrl = scoreboardServiceUrl;

			scoreboardDisplays = new List<ScoreboardDisplay>();

			RefreshAvailableDisplaysList();
			SystemEvents.DisplaySettingsChanged += SystemEvents_DisplaySettingsChanged;
		}

		private void RefreshAvailableDisplaysList() {
			lock (syncLock) {
				// Displays whose open window sits on a screen that is no longer attached are shut
				// and removed; ToArray takes a snapshot so the list can be changed during the
				// loop.
				scoreboardDisplays
					.Where(s => !s.IsScreenAvailable())
					.ToArray()
					.ForEach(rs => { rs.ShutDown(); scoreboardDisplays.Remove(rs); });

				var secondaryScreens = Screen.AllScreens.Where(s => !s.Primary).ToArray();

				// Only indices past the current count get a new display, so existing displays keep
				// their screens; with two secondary screens and one display, one entry is added
				// for secondaryScreens[1].
				for (var x = 0; x < secondaryScreens.Length; x++) {
					if (x >= scoreboardDisplays.Count) {
						scoreboardDisplays.Add(new ScoreboardDisplay(secondaryScreens[x], scoreboardServiceUrl));
					}
				}
			}
		}

		public ScoreboardPage[] GetScoreboards() {
			lock (syncLock) {
				return scoreboardDisplays.Select(s => s.Page).ToArray();
			}
		}

		public void UpdateScoreboards(string fixtureId, ScoreboardPage[] scoreboardPages) {
			lock (syncLock) {
				// Pages beyond the number of displays are dropped after a warning; three pages on
				// two displays update only the first two.
				int displayCount = scoreboardPages.Length;
				if (displayCount > scoreboardDisplays.Count) {
					Logger.Warn("{0} scoreboard page(s) to be updated, but only {1} display(s) available!", displayCount, scoreboardDisplays.Count);
					displayCount = scoreboardDisplays.Count;
				}

				for (var x = 0; x < displayCount; x++) {
					scoreboardDisplays[x].ChangePage(fixtureId, scoreboardPages[x]);
				}
			}
		}

		private void SystemEvents_DisplaySettingsChanged(object sender, EventArgs e) {
			RefreshAvailableDisplaysList();
		}

		public void CloseScoreboards() {
			lock (syncLock) {
				foreach (var scoreboard in scoreboardDisplays) {
					scoreboard.ShutDown();
				}
			}
		}

		/// <summary>
		/// Only detaches the static event handler, which otherwise keeps this controller reachable;
		/// windows are closed by CloseScoreboards.
		/// </summary>
		public void Dispose() {
			SystemEvents.DisplaySettingsChanged -= SystemEvents_DisplaySettingsChanged;
		}

		private class ScoreboardDisplay {
			private readonly Screen screen;
			private readonly string scoreboardServiceUrl;
			private Window window;
			private string fixtureId;

			public ScoreboardPage Page { get; private set; }

			public ScoreboardDisplay(Screen screen, string scoreboardServiceUrl) {
				this.scoreboardServiceUrl = scoreboardServiceUrl;
				this.screen = screen;
			}

			public bool IsScreenAvailable() {
				// A display with no open window counts as available even if its screen is gone.
				return window == null || Screen.AllScreens.Contains(screen);
			}

			public void ChangePage(string fixtureId, ScoreboardPage page) {
				// Returns early when both the page and the fixture are unchanged.
				if (page == Page && fixtureId == this.fixtureId) return;

				Page = page;
				this.fixtureId = fixtureId;

				// With an open window, a vanished screen closes it, a non-Off page only retargets
				// the browser, and Off falls through to ShutDown below.
				if (window != null) {
					if (!Screen.AllScreens.Contains(screen)) {
						ShutDown();
						return;
					}

					if (page != ScoreboardPage.Off) {
						// Invoke runs synchronously on the UI thread, which owns the window and
						// browser; Page was set above, so the URL reflects the new page.
						Application.Current.Dispatcher.Invoke(() => { ((ChromiumWebBrowser)window.Content).Address = ConstructScoreboardPageUrl(fixtureId); });
						return;
					}
				}

				if (page == ScoreboardPage.Off) {
					ShutDown();
				} else {
					Application.Current.Dispatcher.Invoke(() => {
						var chromiumWebBrowser = new ChromiumWebBrowser {
							MenuHandler = new CefSharpInitializer.CustomContextHandler(),
							DownloadHandler = new ChromiumDownloadHandler()
						};

						Rectangle rect = screen.WorkingArea;

						window = new Window {
							WindowStartupLocation = WindowStartupLocation.Manual,
							WindowStyle = WindowStyle.None,
							ResizeMode = ResizeMode.NoResize,
							ShowInTaskbar = false,
							Left = rect.Left,
							Top = rect.Top,
							Width = rect.Width,
							Height = rect.Height,
							Content = chromiumWebBrowser
						};

						// Resets state when the window is closed by any means, so the next
						// ChangePage builds a new window instead of being skipped.
						window.Closed += (sender, args) => {
							window = null;
							Page = ScoreboardPage.Off;
						};

						chromiumWebBrowser.Focus();

						window.Owner = Application.Current.MainWindow;
						window.Show();
						// Maximizing after Show keeps the window on the screen whose working area
						// positioned it.
						window.WindowState = WindowState.Maximized;

						chromiumWebBrowser.Address = ConstructScoreboardPageUrl(fixtureId);
					});
				}
			}

			public void ShutDown() {
				if (window != null) {
					Application.Current.Dispatcher.Invoke(() => {
						window.Close();
						window = null;
					});
					// Page is cleared after the dispatcher call returns, so a later ChangePage
					// with a real page opens a fresh window.
					Page = ScoreboardPage.Off;
				}
			}
			
			private string ConstructScoreboardPageUrl(string fixtureId) {
				// Left, Right and SplitScreen map to path segments 1, 2 and 3; Right with fixture
				// "F7" gives {url}/index.html#/scoreboard/2/F7.
				switch (Page) {
					case ScoreboardPage.Off:
						return string.Empty;
					case ScoreboardPage.Left:
						return $"{scoreboardServiceUrl}/index.html#/scoreboard/1/{fixtureId}";
					case ScoreboardPage.Right:
						return $"{scoreboardServiceUrl}/index.html#/scoreboard/2/{fixtureId}";
					case ScoreboardPage.SplitScreen:
						return $"{scoreboardServiceUrl}/index.html#/scoreboard/3/{fixtureId}";
					default:
						throw new NotSupportedException($"Scoreboard page {Page} is not supported");
				}
			}
		}
	}
}
