/*
 * Runs a number-guessing workflow. Execute draws the secret and opens a "Guess" bookmark. Each
 * resumption compares the GuessingObject passed in with the secret and writes a hint back into
 * that same object. It then opens a new bookmark unless the guess was right.
 */
using System;
using System.Activities;

namespace GuessingGame
{
    /// <summary>
    /// The game: picks a secret number from 1 to 100 and waits on a bookmark for each guess.
    /// </summary>
    public class GuessingGameWF : NativeActivity
    {
        int secret;

        protected override bool CanInduceIdle
        {
            get { return true; }
        }

        protected override void Execute(NativeActivityContext context)
        {
            // Random.Next excludes its upper bound, hence 101.
            secret = new Random().Next(1, 101);
            context.CreateBookmark("Guess", OnGuess);
        }

        void OnGuess(NativeActivityContext context, Bookmark bookmark, object value)
        {
            GuessingObject obj = (GuessingObject)value;
            if (obj.numberFromUser < secret)
            {
                obj.messageFromWF = "Too small, try a bigger number";
            }
            else if (obj.numberFromUser > secret)
            {
                obj.messageFromWF = "Too big, try a smaller number";
            }
            else
            {
                obj.messageFromWF = "Correct! You took " + obj.Second + " seconds";
                // No new bookmark is opened here, so nothing is left to resume and the workflow
                // completes.
                return;
            }
            context.CreateBookmark("Guess", OnGuess);
        }
    }
}
