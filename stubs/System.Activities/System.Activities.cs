// Stand-in for Windows Workflow Foundation 4 (System.Activities), which ships only with .NET Framework.
// It holds only the members this project calls, and runs the workflow on the calling thread.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace System.Activities
{
    public delegate void BookmarkCallback(NativeActivityContext context, Bookmark bookmark, object value);

    public enum BookmarkResumptionResult
    {
        Success,
        NotFound
    }

    public abstract class Activity
    {
    }

    public abstract class NativeActivity : Activity
    {
        protected virtual bool CanInduceIdle
        {
            get { return false; }
        }

        protected abstract void Execute(NativeActivityContext context);

        internal bool InducesIdle
        {
            get { return CanInduceIdle; }
        }

        internal void Start(NativeActivityContext context)
        {
            Execute(context);
        }
    }

    public class Bookmark
    {
        public Bookmark(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    public sealed class BookmarkInfo
    {
        internal BookmarkInfo(string bookmarkName)
        {
            BookmarkName = bookmarkName;
        }

        public string BookmarkName { get; }
    }

    public class NativeActivityContext
    {
        readonly WorkflowApplication application;

        internal NativeActivityContext(WorkflowApplication application)
        {
            this.application = application;
        }

        public Bookmark CreateBookmark(string name, BookmarkCallback callback)
        {
            return application.AddBookmark(name, callback);
        }
    }

    public class WorkflowApplicationCompletedEventArgs
    {
        internal WorkflowApplicationCompletedEventArgs()
        {
        }
    }

    public sealed class WorkflowApplication
    {
        readonly NativeActivity activity;
        readonly Dictionary<string, (Bookmark Bookmark, BookmarkCallback Callback)> bookmarks = new();
        bool started;

        public WorkflowApplication(Activity workflowDefinition)
        {
            // Any Activity other than a NativeActivity fails this cast, unlike the real
            // WorkflowApplication, which accepts any Activity.
            activity = (NativeActivity)workflowDefinition;
        }

        public Action<WorkflowApplicationCompletedEventArgs> Completed { get; set; }

        public void Run()
        {
            if (started)
            {
                return;
            }
            started = true;
            activity.Start(new NativeActivityContext(this));
            CompleteWhenNoBookmarkIsLeft();
        }

        public ReadOnlyCollection<BookmarkInfo> GetBookmarks()
        {
            return bookmarks.Keys.Select(name => new BookmarkInfo(name)).ToList().AsReadOnly();
        }

        public BookmarkResumptionResult ResumeBookmark(string bookmarkName, object value)
        {
            if (!bookmarks.Remove(bookmarkName, out var entry))
            {
                return BookmarkResumptionResult.NotFound;
            }
            entry.Callback(new NativeActivityContext(this), entry.Bookmark, value);
            CompleteWhenNoBookmarkIsLeft();
            return BookmarkResumptionResult.Success;
        }

        internal Bookmark AddBookmark(string name, BookmarkCallback callback)
        {
            if (!activity.InducesIdle)
            {
                throw new InvalidOperationException("An activity that creates bookmarks must set CanInduceIdle to true.");
            }
            Bookmark bookmark = new Bookmark(name);
            bookmarks.Add(name, (bookmark, callback));
            return bookmark;
        }

        void CompleteWhenNoBookmarkIsLeft()
        {
            if (bookmarks.Count == 0)
            {
                // The stub raises Completed with empty arguments inside Run or ResumeBookmark. The
                // real WorkflowApplication raises it from its own scheduler with CompletionState
                // and Outputs filled in.
                Completed?.Invoke(new WorkflowApplicationCompletedEventArgs());
            }
        }
    }
}
