/*
 * Shows, as its Content, the largest control from a candidate list that fits strictly inside the
 * space it is given. Each measure pass and each size change re-measures every candidate against
 * that space and picks one. The list must run from smallest to largest, because the last fitting
 * entry wins. When nothing fits, Content becomes null and the control asks for Size.Empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Enterprise.Ui.Mmc.Presentation.Controls
{
    public class AdaptableContentControl : ContentControl
    {
        private List<ContentControl> _contentControlsFromSmallestToLargest;

        public AdaptableContentControl()
        {
            ContentControlsFromSmallestToLargest = new List<ContentControl>();

            Loaded += OnLoaded;
            SizeChanged += OnSizeChanged;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            foreach (var contentControl in ContentControlsFromSmallestToLargest)
            {
                // Measuring with unlimited space gives each candidate its natural desired size
                // once it is loaded.
                contentControl.Measure(new Size(Double.PositiveInfinity, Double.PositiveInfinity));
            }
        }

        private void OnSizeChanged(object sender, SizeChangedEventArgs sizeChangedEventArgs)
        {
            ChooseContentFromList(sizeChangedEventArgs.NewSize);
        }

        private void ChooseContentFromList(Size constraint)
        {
            foreach (var contentControl in ContentControlsFromSmallestToLargest)
            {
                contentControl.Measure(constraint);
            }

            Func<ContentControl, Size, bool> isSmallerThanAvailableSpace =
                (c, s) => c.DesiredSize.Width < Math.Floor(s.Width) && c.DesiredSize.Height < Math.Floor(s.Height);

            // An empty list, or no fitting candidate, yields null here.
            var biggestControlWhichFits = ContentControlsFromSmallestToLargest.LastOrDefault(
                control => isSmallerThanAvailableSpace(control, constraint));

            // Content is reassigned only when the chosen control differs from the current one.
            if (!Equals(biggestControlWhichFits, Content))
            {
                Content = biggestControlWhichFits;
            }
        }

        protected override Size MeasureOverride(Size constraint)
        {
            ChooseContentFromList(constraint);

            if (Content == null)
            {
                return Size.Empty;
            }

            // The cast assumes Content came from the candidate list, so it is a ContentControl.
            return ((ContentControl)Content).DesiredSize;
        }

        public List<ContentControl> ContentControlsFromSmallestToLargest
        {
            get
            {
                return _contentControlsFromSmallestToLargest;
            }
            set
            {
                _contentControlsFromSmallestToLargest = value;
            }
        }
    }
}
