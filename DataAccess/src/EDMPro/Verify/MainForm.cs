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
        /// NoInlining keeps each helper a separate call. A wrong type for control or name throws
        /// InvalidCastException, and a null control throws on member access.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetControlName(object control, object name) => ((Control)control).Name = (string)name;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetStartPosition(object form, FormStartPosition position) => ((Form)form).StartPosition = position;

        /// <summary>
        /// Each call adds another subscription, so calling twice runs the handler twice; a null
        /// handler adds nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddFormClosingHandler(object form, object handler) => ((Form)form).FormClosing += (FormClosingEventHandler)handler;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AddLoadHandler(object form, object handler) => ((Form)form).Load += (EventHandler)handler;

        /// <summary>
        /// With true, pending layout runs at once; with false it is only resumed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ResumeControlLayout(object control, bool performLayout) => ((Control)control).ResumeLayout(performLayout);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PerformControlLayout(object control) => ((Control)control).PerformLayout();

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ResumeControlLayoutFlag(object control, bool performLayout) => ((Control)control).ResumeLayout(performLayout);

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ApplyControlLayout(object control) => ((Control)control).PerformLayout();
    }
}
