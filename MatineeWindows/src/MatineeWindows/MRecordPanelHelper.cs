/*
 * Owns a list of panels. An explicit Dispose disposes every listed item that implements
 * IDisposable and then sets the list to null, so a second Dispose call finds nothing to do.
 */
namespace MatineeWindows
{
    using System.Collections.Generic;

    internal class MRecordPanelHelper : System.IDisposable
    {
        public MRecordPanelHelper()
        {
            RecordPanelList = new List<MWPFPanel>();
        }
        /// <summary>
        /// Callers fill this public list directly. It is null after disposal, so anything that
        /// reads it afterwards must check for null.
        /// </summary>
        public List<MWPFPanel> RecordPanelList;
        #region DISPOSE METHODS

        /// <summary>
        /// Performs application-defined tasks associated with freeing, 
        /// releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Implements <see cref="Dispose()"/>.
        /// </summary>
        /// <param name="disposing">true if managed objects should be
        /// disposed; otherwise, false.</param>
        protected virtual void Dispose(bool disposing)
        {
            // On the false path nothing is touched, so the panels are released only by an explicit
            // Dispose.
            if (disposing)
            {
                DisposeInternal();
            }
        }

        private void DisposeInternal()
        {
            // The list is set to null at the end of this block, so this check makes repeated
            // Dispose calls harmless.
            if (RecordPanelList != null)
            {
                foreach (var Item in RecordPanelList)
                {
                    // The as-cast skips items that do not implement IDisposable instead of
                    // throwing.
                    var RecordPanel = Item as System.IDisposable;
                    if (RecordPanel != null)
                    {
                        RecordPanel.Dispose();
                    }
                }
                var Panels = RecordPanelList as System.IDisposable;
                if (Panels != null)
                {
                    Panels.Dispose();
                }
                RecordPanelList = null;
            }
        }

        #endregion
    }
}
