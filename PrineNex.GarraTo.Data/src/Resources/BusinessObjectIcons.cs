/*
 * Supplies the business object bitmaps as static properties, each built by the private Blank
 * helper: a square bitmap of IconSize pixels cleared to transparent. Nothing is cached or shared,
 * so every property read allocates a new GDI+ image. The caller owns that image and should dispose
 * it when done.
 */
using System.Drawing;

namespace PrineNex.GarraTo.Data.Resources
{
    /// <summary>
    /// The icons of the business objects. The image files are not part of the sources: every
    /// icon is a blank, transparent placeholder bitmap of the icon size. As with a resource
    /// class, each access returns a new bitmap.
    /// </summary>
    internal class BusinessObjectIcons
    {
        /// <summary>
        /// Width and height in pixels of every bitmap this class produces; changing it changes all
        /// icons at once.
        /// </summary>
        private const int IconSize = 16;

        /// <summary>
        /// Builds a new bitmap on each call; the class holds no static image.
        /// </summary>
        private static Bitmap Blank()
        {
            // A new Bitmap starts with every pixel zero in the default 32-bit ARGB format. The
            // explicit Clear below sets the transparent color regardless.
            var bitmap = new Bitmap(IconSize, IconSize);
            // The Graphics object is disposed as soon as the fill is done, while the bitmap itself
            // lives on and is returned.
            using (var graphics = Graphics.FromImage(bitmap))
                graphics.Clear(Color.Transparent);
            // Ownership passes to the caller here: the bitmap is not disposed in this class.
            return bitmap;
        }

        /// <summary>
        /// Like every property below, each get returns a distinct Bitmap instance. Two reads of the
        /// same property give two separate objects, and equality between them is by reference, not
        /// by content.
        /// </summary>
        internal static System.Drawing.Bitmap Calendar
        {
            get { return Blank(); }
        }

        internal static System.Drawing.Bitmap CheckList
        {
            get { return Blank(); }
        }

        internal static System.Drawing.Bitmap Default_Image
        {
            get { return Blank(); }
        }

        internal static System.Drawing.Bitmap Default_Image_Clear
        {
            get { return Blank(); }
        }

        internal static System.Drawing.Bitmap Description
        {
            get { return Blank(); }
        }

        internal static System.Drawing.Bitmap Document
        {
            get { return Blank(); }
        }

        internal static System.Drawing.Bitmap Favorites
        {
            get { return Blank(); }
        }

        internal static System.Drawing.Bitmap Gantt_Chart
        {
            get { return Blank(); }
        }

        internal static System.Drawing.Bitmap Importance_High
        {
            get { return Blank(); }
        }

        internal static System.Drawing.Bitmap Importance_Low
        {
            get { return Blank(); }
        }

        internal static System.Drawing.Bitmap Internet_Link
        {
            get { return Blank(); }
        }

        internal static System.Drawing.Bitmap Lock
        {
            get { return Blank(); }
        }

        internal static System.Drawing.Bitmap Mail_Pause
        {
            get { return Blank(); }
        }

        internal static System.Drawing.Bitmap Manager_Lock
        {
            get { return Blank(); }
        }

        internal static System.Drawing.Bitmap Max_Mustermann
        {
            get { return Blank(); }
        }

        internal static System.Drawing.Bitmap MindMap
        {
            get { return Blank(); }
        }

        internal static System.Drawing.Bitmap Project_Task_Information_Details
        {
            get { return Blank(); }
        }

        internal static System.Drawing.Bitmap Scheduling
        {
            get { return Blank(); }
        }

        internal static System.Drawing.Bitmap Task
        {
            get { return Blank(); }
        }

        internal static System.Drawing.Bitmap Team
        {
            get { return Blank(); }
        }

        internal static System.Drawing.Bitmap Tick
        {
            get { return Blank(); }
        }

        internal static System.Drawing.Bitmap User_Purple
        {
            get { return Blank(); }
        }

        internal static System.Drawing.Bitmap Warning
        {
            get { return Blank(); }
        }

        internal static System.Drawing.Bitmap WorkPackage
        {
            get { return Blank(); }
        }

        /// <summary>
        /// The lower-case property names are used as they stand; the getter works the same as the
        /// others.
        /// </summary>
        internal static System.Drawing.Bitmap budget_icon
        {
            get { return Blank(); }
        }

        internal static System.Drawing.Bitmap categories
        {
            get { return Blank(); }
        }

        internal static System.Drawing.Bitmap clients
        {
            get { return Blank(); }
        }

        internal static System.Drawing.Bitmap customExpand
        {
            get { return Blank(); }
        }

        internal static System.Drawing.Bitmap defaultContactImage
        {
            get { return Blank(); }
        }

        internal static System.Drawing.Bitmap division
        {
            get { return Blank(); }
        }

        /// <summary>
        /// The last property follows the same rule: a fresh transparent bitmap per read, owned by
        /// the caller.
        /// </summary>
        internal static System.Drawing.Bitmap garrato
        {
            get { return Blank(); }
        }
    }
}
