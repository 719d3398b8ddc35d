// Stand-in for the GongSolutions.Wpf.DragDrop library (not served by NuGet here): the drop-target
// members this project calls. A view hands an IDropInfo to the view model's IDropTarget.
using System;

namespace GongSolutions.Wpf.DragDrop
{
    public interface IDropTarget
    {
        void DragOver(IDropInfo dropInfo);

        void Drop(IDropInfo dropInfo);
    }

    public interface IDropInfo
    {
        object Data { get; }

        object TargetItem { get; }

        Type DropTargetAdorner { get; set; }

        /// <summary>
        /// The DragDropEffects the drop would have; held as an object so that the drop information
        /// loads where WPF does not.
        /// </summary>
        object Effects { get; set; }
    }

    /// <summary>
    /// What is dragged and what it is dropped on.
    /// </summary>
    public class DropInfo : IDropInfo
    {
        public DropInfo(object data, object targetItem)
        {
            Data = data;
            TargetItem = targetItem;
        }

        public object Data { get; }

        public object TargetItem { get; }

        public Type DropTargetAdorner { get; set; }

        public object Effects { get; set; }
    }

    public class DropTargetHighlightAdorner
    {
    }

    public static class DropTargetAdorners
    {
        public static Type Highlight => typeof(DropTargetHighlightAdorner);
    }
}
