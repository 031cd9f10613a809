using System.Windows.Forms;

namespace Raizer2.Service
{
    /// <summary>A text box for a whole number between <see cref="Min"/> and <see cref="Max"/>.</summary>
    public class NumberBox : TextBox
    {
        public int Min { get; set; }
        public int Max { get; set; }

        public bool OutOfBounds => !int.TryParse(Text, out var value) || value < Min || value > Max;
    }
}
