/*
 * Declares a navigation contract and several display enums; the interface reaches pages by type,
 * by view-model type, by list index or modally, while the enums are plain value sets with no
 * behaviour.
 */
using System;

namespace DorviNor
{
    public interface INavigationService
    {
        void ClearBackStack(int numberOfSteps = -1);
        void PopToRoot();
        void RemovePagesFromStack(Type pageType);
        bool CanGoBack { get; }
        bool CanGoForward { get; }
        object CurrentPage { get; }
        bool IsBusy { get; }
        bool AllowDuplicatesInNavigation { get; set; }
        void GoBack();
        /// <summary>
        /// The Navigate, NavigateToViewModel and NavigateModal overloads all return bool, so
        /// callers can check the outcome of each request.
        /// </summary>
        bool Navigate(Type sourcePageType);
        bool Navigate(Type sourcePageType, object parameter);
        bool Navigate<T>(object parameter = null);
        bool NavigateToViewModel(Type viewModelType, object parameter = null);
        bool NavigateToViewModel<T>(object parameter = null);
        bool NavigateToControllerAtIndex(int index);
        bool NavigateModal(Type sourcePageType);
        bool NavigateModal(Type sourcePageType, object parameter);
        bool NavigateModal<T>(object parameter = null);
        bool PopModalAsync();
    }

    /// <summary>
    /// Members start at 1, so default(MaskType), the zero value of an unset field, matches no named
    /// member.
    /// </summary>
    public enum MaskType
    {
        None = 1,
        Clear = 2,
        Black = 3,
        Gradient = 4,
    }

    public enum SKImageOrientation
    {
        ImageToLeft = 0,
        ImageOnTop = 1,
        ImageToRight = 2,
        ImageOnBottom = 3,
        ImageCentered = 4,
    }

    public enum SKListViewScrollPosition
    {
        Default = 0,
        None = 1,
        Inverted = 2,
    }

    public enum SKListViewSelectionType
    {
        Default = 0,
        None = 1,
    }

    public enum SKSwipeableCellSwipeDirection
    {
        Left = 0,
        Right = 1,
    }
}
