/*
 * Declares a named workspace that holds traces as untyped objects reached by index. It tracks
 * unsaved changes and supports redraw, save and forced deactivation.
 */
using System;
using Caliburn.Micro;
using System.Windows;

namespace InstrumentView.ViewModels
{
    public interface IWorkspace : IHaveDisplayName
    {
        event Action CanAcceptTraceChanged;

        bool CanAcceptTrace();
        void Add(object trace);
        int GetNumberOfObjects();
        object GetObject(int index);

        void SetUnsavedFlag();
        bool GetUnsavedFlag();

        UIElement Icon
        {
            get;
            set;
        }

        void Redraw();
        void Save();

        void ForceDeactivate();
    }
}
