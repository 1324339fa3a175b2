namespace GuessingGame
{
    /// <summary>
    /// One guess handed to the workflow, and the hint it hands back.
    /// </summary>
    public class GuessingObject
    {
        public int numberFromUser { get; set; }
        public int Second { get; set; }
        public string messageFromWF { get; set; }
    }
}
