/*
 * Builds plain WPF error windows in code. Each public method turns its input into a bold message
 * and a details text, and hands both to one private builder that titles the window with the
 * application's display name. Both public methods are virtual, so a program can supply its own
 * window.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using QuadeTra.LiveStats.Configuration.Application;

namespace QuadeTra.LiveStats.Basketball.WinDesktop
{
    /// <summary>
    /// Builds the windows that report a failed start, missing configuration keys or an unhandled
    /// exception, titled with the program's name.
    /// </summary>
    public abstract class ErrorWindowFactoryBase
    {
        private readonly IApplicationMetadata applicationMetadata;

        protected ErrorWindowFactoryBase(IApplicationMetadata applicationMetadata)
        {
            this.applicationMetadata = applicationMetadata;
        }

        public virtual Window CreateStartupErrorWindow(string errorMessage, string errorDetails)
        {
            return CreateWindow(errorMessage, errorDetails);
        }

        public virtual Window CreateConfigurationErrorWindow(IEnumerable<string> missingConfigurationKeys)
        {
            // The keys are listed one per line in the details box; an empty sequence gives an
            // empty box.
            return CreateWindow(
                "The configuration is missing the following keys. Please complete the configuration or ask support for help.",
                string.Join(Environment.NewLine, missingConfigurationKeys));
        }

        private Window CreateWindow(string message, string details)
        {
            var panel = new StackPanel { Margin = new Thickness(16) };
            panel.Children.Add(new TextBlock { Text = message, TextWrapping = TextWrapping.Wrap, FontWeight = FontWeights.Bold });
            // Details go into a read-only TextBox rather than a TextBlock, so the text can be
            // selected and copied.
            panel.Children.Add(new TextBox { Text = details, IsReadOnly = true, TextWrapping = TextWrapping.Wrap, Margin = new Thickness(0, 12, 0, 0) });

            // The width is fixed at 640, and the height follows the content.
            return new Window
            {
                Title = applicationMetadata.ApplicationDisplayName,
                Content = panel,
                Width = 640,
                SizeToContent = SizeToContent.Height,
                WindowStartupLocation = WindowStartupLocation.CenterScreen
            };
        }
    }
}
