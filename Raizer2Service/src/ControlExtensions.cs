using System.Collections.Generic;
using System.Windows.Forms;

namespace Raizer2.Service
{
    public static class ControlExtensions
    {
        /// <summary>Every descendant control of type <typeparamref name="T"/>, at any depth.</summary>
        public static IEnumerable<T> RecursiveControls<T>(this Control control) where T : Control
        {
            // Depth-first pre-order: each child is yielded before its own descendants.
            foreach (Control child in control.Controls)
            {
                if (child is T match) yield return match;
                foreach (var descendant in child.RecursiveControls<T>()) yield return descendant;
            }
        }
    }
}
