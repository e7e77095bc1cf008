/*
 * A Panel whose background erase can be turned off with AllowBackgroundPaint and whose double
 * buffering can be switched with DoubleBuffered.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SolleNix
{
   public class RenderPanel : Panel
   {
      bool mDoubleBuffered = false;
      bool mAllowBkgndDraw = true;
      /// <summary>
      /// Construction of MIL display control
      /// </summary>
      public RenderPanel()
      {
      }

      protected override void OnPaintBackground(PaintEventArgs pe)
      {
         // When background painting is disabled, the base background fill is skipped entirely.
         if (mAllowBkgndDraw)
            base.OnPaintBackground(pe);
      }

      public void AllowBackgroundPaint(Boolean allow)
      {
         mAllowBkgndDraw = allow;
      }

      public bool DoubleBuffered
      {
         get { return mDoubleBuffered; }
         set 
         {
               // True turns on both AllPaintingInWmPaint and DoubleBuffer; false turns both off.
               mDoubleBuffered = value;
               this.SetStyle(ControlStyles.AllPaintingInWmPaint, value);
               this.SetStyle(ControlStyles.DoubleBuffer, value);
         }
      }

      /// <summary>
      /// Control initialization
      /// </summary>
      private void InitializeComponent()
      {
         this.SuspendLayout();
         // 
         // RenderPanel
         // 
         this.Font = new Font("Tahoma", 8.25F);
         this.ResumeLayout(false);
      }
   }
}
