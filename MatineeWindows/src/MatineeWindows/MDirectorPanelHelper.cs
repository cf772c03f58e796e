using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace MatineeWindows
{
    class MDirectorPanelHelper : IDisposable
    {
        public MDirectorPanelHelper()
        {
            DirectorPanelList = new List<MWPFPanel>();
        }

        #region Disposable Region

        /// <summary>
        /// Panels are disposed only on the Dispose() path; with Disposing false, or once the list
        /// has been cleaned up, nothing runs.
        /// </summary>
        protected virtual void Dispose(bool Disposing)
        {
            if (Disposing == true && DirectorPanelList != null)
            {
                DisposeAndCleanUpInternal();
            }
        }

        public void Dispose()
        {
            //Tell GC to not finalize Since we are going to clean up here
            Dispose(true);
            GC.SuppressFinalize(this);

        }

        #endregion

        /// <summary>
        /// Disposes each panel that implements IDisposable and skips the others, then clears the
        /// list reference.
        /// </summary>
        private void DisposeAndCleanUpInternal()
        {
            for (int ControlIndex = 0; ControlIndex < DirectorPanelList.Count; ++ControlIndex)
            {
                MWPFPanel TheControl = DirectorPanelList[ControlIndex];
                IDisposable CastToDisposable = TheControl as IDisposable;
                if (CastToDisposable != null)
                {
                    CastToDisposable.Dispose();
                }
            }

            IDisposable CastListToDisposable = DirectorPanelList as IDisposable;
            if (CastListToDisposable != null)
            {
                CastListToDisposable.Dispose();
            }
            // From here on DirectorPanelList is null, so callers must not read or add panels after
            // disposal.
            DirectorPanelList = null;
        }

        public List<MWPFPanel> DirectorPanelList;
    }
}
