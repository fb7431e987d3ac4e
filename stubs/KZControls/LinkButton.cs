// Stand-in for the KZ host's LinkButton control (KZControls): a button drawn as a link.
using System.Windows.Controls;

namespace TelnoVik.KZ.Controls
{
    public class LinkButton : Button
    {
    }
}
