/*
 * Checks that removing a button from PageNavigateButtons takes its control off the panel and
 * lowers the minimum height by exactly one ButtonHeight.
 */
using Optimist.ui;
using Xunit;

namespace Optimist.Tests.Ui
{
    public class PageNavigateButtonsTests
    {
        [Fact]
        public void RemovedButtonLeavesThePanel()
        {
            using (PageNavigateButtons buttons = new PageNavigateButtons())
            {
                buttons.Buttons.Add("Project");
                PageNavigateButton pieces = buttons.Buttons.Add("Stukken");
                // The height is read after both adds, so the difference isolates a single button.
                int height = buttons.MinimumSize.Height;
                buttons.Buttons.Remove(pieces);
                Assert.False(buttons.Controls.Contains(pieces.Button));
                Assert.Equal(height - buttons.ButtonHeight, buttons.MinimumSize.Height);
            }
        }
    }
}
