using System.Collections.Generic;
using GeoTagMapping.Code.Model;
using GeoTagMapping.Code.Controller;

namespace GeoTagMapping.Code.View
{
    /// <summary>
    /// Target the controllers use to refresh the file list and report messages.
    /// </summary>
    public interface ICoverageMappingView
    {
        /// <summary>
        /// Updates the file view
        /// </summary>
        /// <param name="fileNames">List of files to be displayed</param>
        void UpdateFileView(Model.Model fileNames);

        /// <summary>
        /// Sets the controller
        /// </summary>
        /// <param name="controller">Controller instance</param>
        void SetController(GeoTagMapping.Code.Controller.Controller controller);

        /// <summary>
        /// Reports an error with the given message
        /// </summary>
        /// <param name="error">Error message to be displayed</param>
        void ReportError(string error);

        /// <summary>
        /// Displays an information balloon with the given message
        /// </summary>
        /// <param name="message">Message to be displayed</param>
        void ReportInfo(string message);

        /// <summary>
        /// Called only when the map export ends in the Finished state, with the path passed to
        /// Save. It is not called for the CSV export.
        /// </summary>
        void SaveCompleted(string fileName);
    }
}
