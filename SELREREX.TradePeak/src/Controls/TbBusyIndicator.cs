/*
 * Shows a busy indicator over its content and switches template visual states as the busy status
 * changes. Setting IsBusy runs SetPropertiesAccordingIsBusy. That method either reveals the
 * indicator at once or after DisplayAfter through one DispatcherTimer, and starts a second timer
 * that clears IsBusy after DisplayStay. Each change of the read-only IsBusyIndicationVisible calls
 * ChangeVisualState, which reads IsBusy, IsShowOverLay and the plain IsContentVisible field to
 * pick the states. Timer handlers are attached on Loaded and detached, with the timers stopped, on
 * Unloaded, so an IsBusy value set before loading is applied when Loaded fires.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

/// <summary>
/// 自定义等待控件
/// </summary>
namespace SELREREX.TradePeak.Controls
{
    /// <summary>
    ///busy 的样式控件
    /// </summary>
    public class TbBusyIndicator : ContentControl
    {
        /// <summary>
        /// Read-only to callers: its value is written only through
        /// IsBusyIndicationVisiblePropertyKey, and each change of it runs ChangeVisualState.
        /// </summary>
        public static readonly DependencyProperty IsBusyIndicationVisibleProperty;
        /// <summary>
        /// Registered without default metadata, so it starts as default(Visibility), which is
        /// Visible, and that selects the overlay branch of ChangeVisualState.
        /// </summary>
        public static readonly DependencyProperty IsShowOverLayProperty;

        public static readonly DependencyProperty BusyContentProperty; 
        public static readonly DependencyProperty BusyContentTemplateProperty; 
        /// <summary>
        /// Delay between IsBusy becoming true and the indicator appearing; zero shows it at once.
        /// </summary>
        public static readonly DependencyProperty DisplayAfterProperty; 
        /// <summary>
        /// Time after which IsBusy is cleared automatically; zero leaves IsBusy set until other
        /// code clears it.
        /// </summary>
        public static readonly DependencyProperty DisplayStayProperty; 
        public static readonly DependencyProperty IsBusyProperty; 
        public static readonly DependencyProperty IsIndeterminateProperty; 
        public static readonly DependencyProperty OverlayStyleProperty; 
        public static readonly DependencyProperty ProgressBarStyleProperty; 
        public static readonly DependencyProperty ProgressValueProperty;
        /// <summary>
        /// Reveals the indicator once DisplayAfter has passed; its handler stops it, so it fires
        /// only once per start.
        /// </summary>
        private readonly DispatcherTimer displayAfterTimer;
        /// <summary>
        /// Ticks after DisplayStay and resets IsBusy to false.
        /// </summary>
        private readonly DispatcherTimer displayStayTimer;
        /// <summary>
        /// Plain field, not a dependency property, so writing it does not refresh the visual state
        /// by itself; the value is only read at the next ChangeVisualState call.
        /// </summary>
        private bool isContentVisible;
        private static readonly DependencyPropertyKey IsBusyIndicationVisiblePropertyKey;

        private static void OnProgressValuePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        private static void OnIsBusyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((TbBusyIndicator)d).OnIsBusyChanged(e);
        }

        private static void OnIsBusyIndicationVisiblePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((TbBusyIndicator)d).OnIsBusyIndicationVisibleChanged(e);
        }

        /// <summary>
        /// Initializes the <see cref="TbBusyIndicator"/> class.
        /// </summary>
        static TbBusyIndicator()
        {
            IsBusyIndicationVisiblePropertyKey = DependencyProperty.RegisterReadOnly("IsBusyIndicationVisible", typeof (bool), typeof (TbBusyIndicator), new PropertyMetadata(OnIsBusyIndicationVisiblePropertyChanged));
            IsShowOverLayProperty = DependencyProperty.Register("IsShowOverLay", typeof(Visibility), typeof(TbBusyIndicator));
            BusyContentProperty = DependencyProperty.Register("BusyContent", typeof (object), typeof (TbBusyIndicator), new PropertyMetadata(string.Empty));
            BusyContentTemplateProperty = DependencyProperty.Register("BusyContentTemplate", typeof (DataTemplate), typeof (TbBusyIndicator), new PropertyMetadata(null));
            // Default delay of 0.1 s: if IsBusy is cleared sooner, the not-busy branch stops this
            // timer first, so the indicator never appears.
            DisplayAfterProperty = DependencyProperty.Register("DisplayAfter", typeof (TimeSpan), typeof (TbBusyIndicator), new PropertyMetadata(TimeSpan.FromSeconds(0.1)));
            DisplayStayProperty = DependencyProperty.Register("DisplayStay", typeof (TimeSpan), typeof (TbBusyIndicator), new PropertyMetadata(TimeSpan.FromSeconds(1)));
            IsBusyProperty = DependencyProperty.Register("IsBusy", typeof (bool), typeof (TbBusyIndicator), new PropertyMetadata(false, OnIsBusyChanged));
            IsIndeterminateProperty = DependencyProperty.Register("IsIndeterminate", typeof (bool), typeof (TbBusyIndicator), new PropertyMetadata(true));
            OverlayStyleProperty = DependencyProperty.Register("OverlayStyle", typeof (Style), typeof (TbBusyIndicator));
            ProgressBarStyleProperty = DependencyProperty.Register("ProgressBarStyle", typeof (Style), typeof (TbBusyIndicator));
            ProgressValueProperty = DependencyProperty.Register("ProgressValue", typeof (double), typeof (TbBusyIndicator), new PropertyMetadata(0d, OnProgressValuePropertyChanged));
            // Makes the control look up its default style by its own type rather than by
            // ContentControl's.
            DefaultStyleKeyProperty.OverrideMetadata(typeof (TbBusyIndicator), new FrameworkPropertyMetadata(typeof (TbBusyIndicator)));
            // Taken from the key registered above; SetValue on this read-only property must go
            // through the key, not through this field.
            IsBusyIndicationVisibleProperty = IsBusyIndicationVisiblePropertyKey.DependencyProperty;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TbBusyIndicator"/> class.
        /// </summary>
        public TbBusyIndicator()
        {
            // The timers get their Tick handlers only when the control is loaded.
            displayAfterTimer = new DispatcherTimer();
            displayStayTimer = new DispatcherTimer();
            Loaded += delegate
                          {
                              displayAfterTimer.Tick += DisplayAfterTimerElapsed;
                              displayStayTimer.Tick += displayStayTimer_Tick;
                              // Applies an IsBusy value that was set before loading, when
                              // OnIsBusyChanged returned early.
                              SetPropertiesAccordingIsBusy();
                          };
            Unloaded += delegate
                            {
                                // Detaching the handlers and stopping both timers keeps an
                                // unloaded control from changing IsBusy or its state; Loaded
                                // attaches them again.
                                displayAfterTimer.Tick -= DisplayAfterTimerElapsed;
                                displayAfterTimer.Stop();
                                displayStayTimer.Tick -= displayStayTimer_Tick;
                                displayStayTimer.Stop();
                            };
        }

        private void displayStayTimer_Tick(object sender, EventArgs e)
        {
            // Clearing IsBusy runs OnIsBusyChanged and then the not-busy branch of
            // SetPropertiesAccordingIsBusy, which hides the indicator.
            IsBusy = false;
            displayStayTimer.Stop();
        }

        /// <summary>
        /// Changes the visual state.
        /// </summary>
        /// <param name="useTransitions">if set to <c>true</c> [use transitions].</param>
        protected virtual void ChangeVisualState(bool useTransitions)
        {
            // Picks two states, Busy or Idle, and then Visible, Visible1 or Hidden. With the
            // overlay and shown content, a busy control goes to Busy and Visible. Without the
            // overlay it goes to Idle and Visible1. When not busy it goes to Idle plus Visible or
            // Hidden. A state name missing from the template leaves that GoToState call without
            // effect.
            var staye = "Hidden";
            if (IsBusy)
            {
                // Only Visible counts as showing the overlay; Hidden and Collapsed both take the
                // else branch.
                if(IsShowOverLay == Visibility.Visible)
                {
                    if (IsContentVisible)
                    {
                        staye = "Visible";
                    }
                    VisualStateManager.GoToState(this, "Busy", useTransitions);
                    VisualStateManager.GoToState(this, staye, useTransitions);
                }
                else
                {
                    if (IsContentVisible)
                    {
                        staye = "Visible1";
                    }
                    VisualStateManager.GoToState(this, "Idle", useTransitions);
                    VisualStateManager.GoToState(this, staye, useTransitions);
                }
            }
            else
            {
                VisualStateManager.GoToState(this, "Idle", useTransitions);
                if (IsContentVisible)
                {
                    staye = "Visible";
                }
                VisualStateManager.GoToState(this, staye, useTransitions);
            }
           
        }

        private void DisplayAfterTimerElapsed(object sender, EventArgs e)
        {
            // Stopped first because a DispatcherTimer repeats; otherwise it would fire again every
            // DisplayAfter.
            displayAfterTimer.Stop();
            // IsContentVisible must be set before IsBusyIndicationVisible, because the callback of
            // the latter calls ChangeVisualState, which reads the field.
            IsContentVisible = true;
            IsBusyIndicationVisible = true;
        }

        /// <summary>
        /// When overridden in a derived class, is invoked whenever application code or internal processes (such as a rebuilding layout pass) call <see cref="M:System.Windows.Controls.Control.ApplyTemplate"/>. In simplest terms, this means the method is called just before a UI element displays in an application. For more information, see Remarks.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Applies the current state without animation once the template and its states exist.
            ChangeVisualState(false);
        }

        /// <summary>
        /// Called when [is busy changed].
        /// </summary>
        /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        protected virtual void OnIsBusyChanged(DependencyPropertyChangedEventArgs e)
        {
            // Before loading, the timers have no Tick handlers yet; the Loaded handler applies the
            // pending value instead.
            if (!IsLoaded) return;
            SetPropertiesAccordingIsBusy();
        }

        public double ProgressValue
        {
            get { return (double)GetValue(ProgressValueProperty); }
            set { SetValue(ProgressValueProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is busy indication visible.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is busy indication visible; otherwise, <c>false</c>.
        /// </value>
        public bool IsBusyIndicationVisible
        {
            get { return (bool) GetValue(IsBusyIndicationVisibleProperty); }
            // Writes through the key, the only way to change a read-only dependency property.
            private set { SetValue(IsBusyIndicationVisiblePropertyKey, value); }
        }
        public Visibility IsShowOverLay
        {
            get { return (Visibility)GetValue(IsShowOverLayProperty); }
            set { SetValue(IsShowOverLayProperty, value); }
        }

        public bool IsIndeterminate
        {
            get { return (bool)GetValue(IsIndeterminateProperty); }
            set { SetValue(IsIndeterminateProperty, value); }
        }

        public object BusyContent
        {
            get { return GetValue(BusyContentProperty); }
            set { SetValue(BusyContentProperty, value); }
        }

        public DataTemplate BusyContentTemplate
        {
            get { return (DataTemplate)GetValue(BusyContentTemplateProperty); }
            set { SetValue(BusyContentTemplateProperty, value); }
        }

        public TimeSpan DisplayAfter
        {
            get { return (TimeSpan)GetValue(DisplayAfterProperty); }
            set { SetValue(DisplayAfterProperty, value); }
        }

        public TimeSpan DisplayStay
        {
            get { return (TimeSpan)GetValue(DisplayStayProperty); }
            set { SetValue(DisplayStayProperty, value); }
        }

        public bool IsBusy
        {
            get { return (bool)GetValue(IsBusyProperty); }
            set { SetValue(IsBusyProperty, value); }
        }

        protected bool IsContentVisible
        {
            get { return isContentVisible; }
            set { isContentVisible = value; }
        }

        public Style OverlayStyle
        {
            get { return (Style)GetValue(OverlayStyleProperty); }
            set { SetValue(OverlayStyleProperty, value); }
        }

        public Style ProgressBarStyle
        {
            get { return (Style)GetValue(ProgressBarStyleProperty); }
            set { SetValue(ProgressBarStyleProperty, value); }
        }

        /// <summary>
        /// Called when [is busy indication visible changed].
        /// </summary>
        /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private void OnIsBusyIndicationVisibleChanged(DependencyPropertyChangedEventArgs e)
        {
            ChangeVisualState(true);
        }

        /// <summary>
        /// Sets the properties according to IsBusy.
        /// </summary>
        private void SetPropertiesAccordingIsBusy()
        {

            // With the defaults (DisplayAfter 0.1 s, DisplayStay 1 s), setting IsBusy to true
            // shows the indicator at 0.1 s and clears IsBusy at 1 s. The indicator is then shown
            // for about 0.9 s, unless IsBusy is cleared sooner.
            if (IsBusy)
            {
                if (DisplayAfter.Equals(TimeSpan.Zero))
                {
                    IsContentVisible = true;
                    IsBusyIndicationVisible = true;
          
                }
                else
                {
                    displayAfterTimer.Interval = DisplayAfter;
                    displayAfterTimer.Start();

                }
                // Starts together with the delay timer, so DisplayStay counts from IsBusy becoming
                // true and not from when the indicator appears.
                if (!DisplayStay.Equals(TimeSpan.Zero))
                {
                    displayStayTimer.Interval = DisplayStay;
                    displayStayTimer.Start();

                }
            }
            else
            {
                // Stops a pending reveal, so a short busy period never shows the indicator.
                displayAfterTimer.Stop();
                IsContentVisible = false;

                // If the indicator is already hidden, setting IsBusyIndicationVisible to false
                // below changes nothing and fires no callback, so the state is refreshed here
                // directly.
                if (!IsBusyIndicationVisible)
                {
                    ChangeVisualState(true);
                }

                if (!IsBusy) // (and not because of a timer)
                {
                    // When the value was true, this change fires OnIsBusyIndicationVisibleChanged.
                    // With IsBusy and IsContentVisible both false, that moves the control to Idle
                    // and Hidden with transitions.
                    IsBusyIndicationVisible = false;
                }
            }
        }
    }
}
