/*
 * Event argument types for driver notifications: BasicNotification carries the attached display an
 * event concerns, and PanningEventArgs adds the visible rectangle for that display.
 */
using System;
using Matrox.PowerDesk.Devices;


namespace Matrox.PowerDesk.DriverNotify
{
    #region Internal classes

    public class BasicNotification : EventArgs
    {
        IAttachedDisplay  mAttachedDisplay;

        public BasicNotification(IAttachedDisplay attachedDisplay)
        {
            // A display is required, so AttDisplay never returns null.
            if (attachedDisplay == null)
            {
                throw new ArgumentNullException("attachedDisplay");
            }

            mAttachedDisplay = attachedDisplay;
        }

        public IAttachedDisplay  AttDisplay
        {
            get
            {
                return mAttachedDisplay;
            }
        }
    }
    #endregion
    #region PanningEventArgs

    public class PanningEventArgs : BasicNotification
    {
        #region Internals
        System.Drawing.Rectangle mVisibleArea;


        #endregion

        #region Construction/Destruction
        public PanningEventArgs(IAttachedDisplay attachedDisplay, System.Drawing.Rectangle visibleArea)
            :base(attachedDisplay)
        {
            // Rectangle.IsEmpty is true only when X, Y, Width and Height are all zero, so a
            // zero-size rectangle at a nonzero position is still accepted.
            if (visibleArea.IsEmpty)
            {
                throw new ArgumentException("visibleArea");
            }

            mVisibleArea = visibleArea;
        }
        #endregion        

        #region Public properties
        public System.Drawing.Rectangle VisibleArea
        {
            get
            {
                return mVisibleArea;
            }
        }
        #endregion
    }
    #endregion
}
