/*
 * Plays the game by halving the range after each hint. It checks that the workflow completes with
 * a correct message and leaves no bookmark.
 */
using System.Activities;
using Xunit;

namespace GuessingGame.Tests
{
    public class GuessingGameWFTests
    {
        [Fact]
        public void HalvingByTheHintsFindsTheNumberAndCompletesTheWorkflow()
        {
            bool running = true;
            WorkflowApplication application = new WorkflowApplication(new GuessingGameWF());
            application.Completed = (e1) =>
            {
                running = false;
            };
            application.Run();
            GuessingObject obj = new GuessingObject { Second = 42 };
            int low = 1, high = 100, guesses = 0;
            // Seven guesses always suffice, because each hint at least halves the range of
            // candidates: 100, 50, 25, 12, 6, 3, 1.
            while (running && guesses < 7)
            {
                // Only the first Run starts the workflow; the stub ignores the later calls because
                // started is already set.
                application.Run();
                obj.numberFromUser = (low + high) / 2;
                // The workflow keeps at most one bookmark open, so index 0 is the pending guess.
                application.ResumeBookmark(application.GetBookmarks()[0].BookmarkName, obj);
                guesses++;
                if (obj.messageFromWF.StartsWith("Too small"))
                {
                    low = obj.numberFromUser + 1;
                }
                else if (obj.messageFromWF.StartsWith("Too big"))
                {
                    high = obj.numberFromUser - 1;
                }
            }
            Assert.False(running);
            Assert.StartsWith("Correct", obj.messageFromWF);
            // The 42 in Second is echoed into the final message as the seconds taken.
            Assert.Contains("42", obj.messageFromWF);
            Assert.Empty(application.GetBookmarks());
        }
    }
}
