/*
 * Exercises WaitDialog on the test thread, pumping Windows messages by hand instead of running a
 * message loop, and checks the texts it shows, how its progress bar climbs and how its button
 * closes it and raises Cancel. Test parallelization is off for the whole assembly, so no two tests
 * show forms or pump messages at once.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Whiteboard.Tests
{
	public class WaitDialogTests
	{
		// Pumps the message loop until done() holds or the time runs out.
		private static bool PumpUntil(Func<bool> done, int milliseconds)
		{
			Stopwatch watch = Stopwatch.StartNew();
			while (watch.ElapsedMilliseconds < milliseconds)
			{
				Application.DoEvents();
				if (done())
				{
					return true;
				}
				// The pause keeps the loop from spinning while it waits for the dialog to change.
				Thread.Sleep(10);
			}
			return false;
		}

		private static T Find<T>(Form dialog) where T : Control
		{
			// Single throws when the dialog holds none or several controls of type T, so each
			// lookup also asserts there is exactly one.
			return dialog.Controls.OfType<T>().Single();
		}

		[Fact]
		public void ShowsTheCallersTextsAndTheBarRisesInStepsOfTwoToExactly90()
		{
			using (WaitDialog dialog = new WaitDialog("Loading board", "Stop", 1))
			{
				dialog.Show();
				Assert.Equal("Loading board", Find<Label>(dialog).Text);
				Assert.Equal("Stop", Find<Button>(dialog).Text);

				ProgressBar bar = Find<ProgressBar>(dialog);
				List<int> seen = new List<int> { bar.Value };
				Assert.True(PumpUntil(delegate
				{
					// Only changes are recorded, so consecutive entries must differ by exactly 2
					// however many polls fall between two steps.
					if (bar.Value != seen[seen.Count - 1])
					{
						seen.Add(bar.Value);
					}
					return bar.Value >= 90;
				}, 30000), "the bar did not reach 90; it stands at " + bar.Value);
				// Half a second more of pumping lets any step beyond 90 show up before the final
				// check.
				PumpUntil(delegate { return false; }, 500);

				Assert.Equal(90, bar.Value);
				Assert.Equal(0, seen[0]);
				for (int i = 1; i < seen.Count; i++)
				{
					Assert.Equal(2, seen[i] - seen[i - 1]);
				}
			}
		}

		[Fact]
		public void CancelClosesTheDialogThenRaisesCancelToTheHandlersStillSubscribed()
		{
			WaitDialog dialog = new WaitDialog("Loading board", "Stop", 10);
			int kept = 0;
			int removed = 0;
			bool closedFirst = false;
			CancelHandler keep = delegate
			{
				kept++;
				closedFirst = dialog.IsDisposed || !dialog.Visible;
			};
			CancelHandler remove = delegate { removed++; };
			dialog.Cancel += keep;
			dialog.Cancel += remove;
			dialog.Cancel -= remove;
			dialog.Show();
			Application.DoEvents();

			Find<Button>(dialog).PerformClick();

			Assert.Equal(1, kept);
			Assert.Equal(0, removed);
			Assert.True(closedFirst, "the handler ran before the dialog closed");
		}

		[Fact]
		public void CancelWithNoHandlerClosesTheDialogAndThrowsNothing()
		{
			WaitDialog dialog = new WaitDialog("Loading board", "Stop", 10);
			dialog.Show();
			Application.DoEvents();

			Find<Button>(dialog).PerformClick();

			Assert.True(dialog.IsDisposed || !dialog.Visible);
		}
	}
}
