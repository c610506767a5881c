// Stand-in for SharpDX.Desktop's SharpDX.Windows.RenderForm (the package is not served here):
// a plain WinForms form that the game's window derives from.
using System.Windows.Forms;

namespace SharpDX.Windows
{
    /// <summary>
    /// The window the game draws into; all it needs is what <see cref="Form"/> already has.
    /// </summary>
    public class RenderForm : Form
    {
    }
}
