using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace EDMPro.Verify
{
    /// <summary>
    /// 專門做驗證的
    /// </summary>
    public partial class MainForm : Form
    {
        /// <summary>
        /// NoInlining keeps each helper a separate call. A wrong type for e or o throws
        /// InvalidCastException, and a null e throws on member access.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlName(object e, object o) => ((Control)e).Name = (string)o;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetStartPosition(object e, FormStartPosition o) => ((Form)e).StartPosition = o;

        /// <summary>
        /// Each call adds another subscription, so calling twice runs the handler twice; a null o
        /// adds nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddFormClosingHandler(object e, object o) => ((Form)e).FormClosing += (FormClosingEventHandler)o;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddLoadHandler(object e, object o) => ((Form)e).Load += (EventHandler)o;

        /// <summary>
        /// With true, pending layout runs at once; with false it is only resumed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ResumeControlLayout(object e, bool o) => ((Control)e).ResumeLayout(o);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PerformControlLayout(object e) => ((Control)e).PerformLayout();

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ResumeControlLayoutFlag(object e, bool o) => ((Control)e).ResumeLayout(o);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ApplyControlLayout(object e) => ((Control)e).PerformLayout();
    }
}
