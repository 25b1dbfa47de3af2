/*
 * Declares a progress indicator that is shown with a title defaulting to Loading, and later
 * hidden.
 */
namespace TelneNo
{
    public interface IProgressInterface
    {
        void Show(string title = "Loading");
        void Hide();
    }
}
