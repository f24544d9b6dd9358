/*
 * Checks the trial period, each test starting from a cleared record. xUnit builds a new instance
 * for each test, so FreshTrial clears the trial-start value before the test and Dispose restores
 * it after. A first start records today and a full trial. A start record that has expired, lies in
 * the future or does not parse makes CheckTrial false and makes Init end in frmTrialEnd without
 * the record being rewritten. The licence and extension forms refuse a sample code.
 */
using System;
using System.Windows.Forms;
using Optimist.TimeTrial;
using Optimist.ui;
using Optimist.ui.TimeTrial;
using Xunit;

namespace Optimist.Tests.App
{
    [Collection("Trial")]
    public class TrialTests : IDisposable
    {
        private readonly FreshTrial _trial = new FreshTrial();

        public void Dispose()
        {
            _trial.Dispose();
        }

        [Fact]
        public void FirstStartRecordsTheTrial()
        {
            Assert.True(OptimLicense.IsNewTrialInstallation);
            using (new ModalCloser())
                new frmOptimist().Init(false);

            Assert.Equal(DateTime.Today, OptimLicense.TrialStart);
            var checker = new TrialChecker();
            Assert.True(checker.CheckTrial());
            Assert.Equal(TrialChecker.TRIAL_DAYS, checker.DaysLeft);
        }

        [Fact]
        public void TrialWithoutDaysLeftEndsTheStart()
        {
            var checker = new TrialChecker();
            Func<int, string> day = days => DateTime.Today.AddDays(days).ToString("yyyy-MM-dd");
            // A first day 1 − TRIAL_DAYS days from today leaves exactly one day.
            FreshTrial.Start(day(1 - TrialChecker.TRIAL_DAYS));
            Assert.True(checker.CheckTrial());
            Assert.Equal(1, checker.DaysLeft);

            // Expired, a first day after today (the clock set back), and a first day that does not read.
            foreach (string record in new[] { day(-TrialChecker.TRIAL_DAYS), day(1), "gisteren" })
            {
                FreshTrial.Start(record);
                Assert.False(checker.CheckTrial());
                using (var closer = new ModalCloser())
                {
                    Assert.False(new frmOptimist().Init(false));
                    Assert.StartsWith(nameof(frmTrialEnd), Assert.Single(closer.Seen));
                }
                // The refused start leaves the stored record exactly as it was written.
                Assert.Equal(record, FreshTrial.Recorded);
            }
        }

        [Fact]
        public void LicenceKeyAndExtensionCodeAreRefused()
        {
            foreach (Form form in new Form[] { new frmLicentie(), new frmTrialExtender() })
                using (form)
                {
                    form.Show();
                    foreach (Control box in form.Controls)
                        if (box is TextBox)
                            box.Text = "ABCD-1234";
                    // Clicks the form's accept button once every text box holds the sample code.
                    form.AcceptButton.PerformClick();
                    Assert.NotEqual(DialogResult.OK, form.DialogResult);
                    // A refusal leaves the dialog without an OK result and shows a message.
                    Assert.NotEqual("", form.Controls.Find("lblMessage", false)[0].Text);
                }
        }
    }
}
