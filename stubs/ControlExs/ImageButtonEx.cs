// Stand-in for the ControlExs UI library: only the members OBTAFEN calls.

namespace ControlExs.ControlExs
{
    /// <summary>
    /// The library's second image button; it behaves like ImageButton.
    /// </summary>
    public class ImageButtonEx : global::ControlExs.ImageButton
    {
    }
}
