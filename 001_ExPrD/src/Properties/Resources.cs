/*
 * Supplies the program's named icons as static bitmap properties, each built on demand by one
 * shared private factory. Nothing here caches a result, so the caller holds the only reference to
 * each Bitmap it reads and is the one to dispose it.
 */
using System.Drawing;

namespace ExPrD.Properties
{
    /// <summary>
    /// The program's icons. The artwork is missing, so each one is a blank placeholder image.
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// Builds a new 16-by-16 bitmap in the default 32-bit ARGB format, whose pixels start as
        /// all zero and so show as fully transparent.
        /// </summary>
        private static Bitmap placeholder()
        {
            return new Bitmap(16, 16);
        }

        /// <summary>
        /// Every getter here calls placeholder on each read, so two reads of one property return
        /// two separate bitmaps, and giving one icon its own image means changing only that
        /// property's getter.
        /// </summary>
        internal static Bitmap XML { get { return placeholder(); } }
        internal static Bitmap border { get { return placeholder(); } }
        internal static Bitmap clipboard_paste { get { return placeholder(); } }
        internal static Bitmap color { get { return placeholder(); } }
        internal static Bitmap disk { get { return placeholder(); } }
        internal static Bitmap document_copy { get { return placeholder(); } }
        internal static Bitmap document_excel { get { return placeholder(); } }
        internal static Bitmap document_page { get { return placeholder(); } }
        internal static Bitmap document_page_last { get { return placeholder(); } }
        internal static Bitmap document_page_next { get { return placeholder(); } }
        internal static Bitmap document_page_previous { get { return placeholder(); } }
        internal static Bitmap document_pdf { get { return placeholder(); } }
        internal static Bitmap document_php { get { return placeholder(); } }
        internal static Bitmap document_search_result { get { return placeholder(); } }
        internal static Bitmap document_text { get { return placeholder(); } }
        internal static Bitmap door_open { get { return placeholder(); } }
        internal static Bitmap edit_alignment_justify_distribute { get { return placeholder(); } }
        internal static Bitmap edit_bold { get { return placeholder(); } }
        internal static Bitmap edit_family { get { return placeholder(); } }
        internal static Bitmap edit_size_down { get { return placeholder(); } }
        internal static Bitmap edit_size_up { get { return placeholder(); } }
        internal static Bitmap error { get { return placeholder(); } }
        internal static Bitmap folder_horizontal_open { get { return placeholder(); } }
        internal static Bitmap gear { get { return placeholder(); } }
        internal static Bitmap highlighter_text { get { return placeholder(); } }
        internal static Bitmap hourglass { get { return placeholder(); } }
        internal static Bitmap information { get { return placeholder(); } }
        internal static Bitmap license_key { get { return placeholder(); } }
        internal static Bitmap magnifier_zoom_in { get { return placeholder(); } }
        internal static Bitmap magnifier_zoom_out { get { return placeholder(); } }
        internal static Bitmap mail_send { get { return placeholder(); } }
        internal static Bitmap node_select { get { return placeholder(); } }
        internal static Bitmap node_select_child { get { return placeholder(); } }
        internal static Bitmap plus { get { return placeholder(); } }
        internal static Bitmap printer { get { return placeholder(); } }
        internal static Bitmap table_select_column { get { return placeholder(); } }
        internal static Bitmap warning { get { return placeholder(); } }
    }
}
