/*
 * Shows a stack of recipe cards that the user drags sideways to dismiss. Two card views take turns
 * as the front card, and a third card that is never bound to a recipe sits behind them as a
 * backdrop. Setting ItemsSource resets the deal counter and calls Setup, which binds the first two
 * recipes. Pan events then flow from OnPanUpdated through HandleTouchStart, HandleTouch and
 * HandleTouchEnd. A long enough drag flings the front card off, fires SwipedRight or SwipedLeft,
 * promotes the back card, and rebinds the flung card to the next recipe behind it; a short drag
 * springs the card back. Items come from a counter that keeps growing and wraps around the
 * collection, so the stack cycles through the recipes.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using SolsaNo.Models;
using SolsaNo.Views.Recipes;
using Xamarin.Forms;

namespace SolsaNo.Views.CardStack
{
    public class CardStackView : ContentView
    {
        /// <summary>
        /// Scale of the card waiting behind the front one; GetScale, the spring-back and the
        /// recycle step all return the back card to this size.
        /// </summary>
        private const float BackCardScale = 0.95f;
        private const int AnimLength = 250;
        /// <summary>
        /// Used as a radians-to-degrees factor for View.Rotation: a drag of half the width gives
        /// 0.3 × 0.5 × 57.29578 ≈ 8.6 degrees.
        /// </summary>
        private const float DegreesToRadians = 57.29578f;
        private const float CardRotationAdjuster = 0.3f;
        /// <summary>
        /// Number of reusable card slots; the front card shows the item dealt this many steps
        /// before itemIndex.
        /// </summary>
        private const int NumCards = 2;

		/// <summary>
		/// Both callbacks receive itemIndex, the running deal count, which is two past the
		/// unwrapped position of the card that was just swiped.
		/// </summary>
		public Action<int> SwipedRight;
		public Action<int> SwipedLeft;
        
        public static BindableProperty ItemClickedCommandProperty =
            BindableProperty.Create(nameof(ItemClickedCommand), typeof(ICommand), typeof(CardStackView),
                defaultBindingMode: BindingMode.OneWay);

        /// <summary>
        /// Executed with the front card's recipe on a tap, or on a pan that ends within 3 units of
        /// where it began.
        /// </summary>
        public ICommand ItemClickedCommand
        {
            get { return (ICommand)GetValue(ItemClickedCommandProperty); }
            set
            {
                if (Equals(ItemClickedCommand, value))
                    return;
                SetValue(ItemClickedCommandProperty, value);
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Minimum horizontal drag that counts as a swipe, compared with the drag distance
        /// truncated to an int; a 40.9 drag against the default 40 truncates to 40 and springs
        /// back.
        /// </summary>
        public int CardMoveDistance
        {
            get
            {
                return cardMoveDistance;
            }
            set
            {
                if (cardMoveDistance == value)
                    return;
                cardMoveDistance = value;
                OnPropertyChanged();
            }
        }

        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(nameof(ItemsSource), typeof(ObservableCollection<Recipe>),
                typeof(CardStackView),
                defaultBindingMode: BindingMode.TwoWay,
                propertyChanged: OnItemsSourcePropertyChanged);

        /// <summary>
        /// The setter resets the deal counter before storing. OnItemsSourcePropertyChanged resets
        /// it again, so a binding that calls SetValue directly behaves the same way.
        /// </summary>
        public ObservableCollection<Recipe> ItemsSource
        {
            get { return (ObservableCollection<Recipe>)GetValue(ItemsSourceProperty); }
            set
            {
                if (Equals(ItemsSource, value))
                    return;
                itemIndex = 0;
                SetValue(ItemsSourceProperty, value);
                OnPropertyChanged();
            }
        }

        private static void OnItemsSourcePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var cardStack = (CardStackView)bindable;
            // A new source, however it is set, starts from its first recipe, and only its own
            // changes are followed.
            cardStack.itemIndex = 0;
            if (oldValue is ObservableCollection<Recipe> oldSource)
                oldSource.CollectionChanged -= cardStack.OnItemsSourceCollectionChanged;
            if (newValue is ObservableCollection<Recipe> newSource)
                newSource.CollectionChanged += cardStack.OnItemsSourceCollectionChanged;

            // A null or empty source skips setup until its first items arrive.
            if ((((ObservableCollection<Recipe>)newValue)?.Count ?? 0) == 0) return;
            cardStack.Setup();
        }

        /// <summary>
        /// On any change to the collection, the top card is rebound to its item, with GetItem
        /// wrapping against the new count; a source that was empty is set up with its first items.
        /// </summary>
        private void OnItemsSourceCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // A zero counter means nothing has been dealt yet, so the first items to arrive are
            // dealt fresh rather than rebinding a hidden card.
            if (itemIndex == 0 && ItemsSource.Count > 0)
                Setup();
            else
                cards[topCardIndex].BindingContext = GetItem(itemIndex - NumCards);
        }

        private int cardMoveDistance = 40;
        /// <summary>
        /// Two slots that alternate as front and back card; topCardIndex says which one is in
        /// front.
        /// </summary>
        private RecipeCard[] cards = new RecipeCard[2];
        private int topCardIndex;
        /// <summary>
        /// Horizontal offset of the current drag, reset when a pan starts and read when it ends.
        /// </summary>
        private float cardDistance;
        /// <summary>
        /// Count of recipes dealt since the source was set. It is never wrapped, so GetItem folds
        /// it into range, and the front card's recipe is GetItem(itemIndex - 2).
        /// </summary>
        private int itemIndex;
        private RelativeLayout cardLayout;
        /// <summary>
        /// ignoreNextTap is raised during a drag and ignoreTouch while the end-of-drag animations
        /// run; HandleTouchEnd clears both once it finishes.
        /// </summary>
        private bool ignoreNextTap;
        private bool ignoreTouch;

        public CardStackView()
        {
            // The first child is a hidden backdrop card offset 20 down. The two swipe cards follow
            // it at the top edge, all stretched to the view's width with no height constraint.
            cardLayout = new RelativeLayout();
            cardLayout.Children.Add(new RecipeCard
            {
                InputTransparent = true,
                IsVisible = false
            },
                Constraint.Constant(0),
                Constraint.Constant(20),
                Constraint.RelativeToParent(parent => parent.Width), null);

            for (int i = 0; i < NumCards; i++)
            {
                // Cards ignore input so that taps and pans reach this view's recognizers instead.
                RecipeCard card = new RecipeCard { InputTransparent = true, IsVisible = false };
                cards[i] = card;
                cardLayout.Children.Add(card,
                    Constraint.Constant(0),
                    Constraint.Constant(0),
                    Constraint.RelativeToParent(parent => parent.Width), null);
            }

            Content = cardLayout;

            TapGestureRecognizer tapRecognizer = new TapGestureRecognizer
            {
                Command = new Command(() =>
				{
                    // Taps are dropped during a drag or while the release animations run;
                    // otherwise the front card's recipe goes to the command.
                    if (ignoreNextTap || ignoreTouch) return;
                    ItemClickedCommand?.Execute(GetItem(itemIndex - 2));
                })
            };
            GestureRecognizers.Add(tapRecognizer);

            var recognizer = new PanGestureRecognizer();
            recognizer.PanUpdated += OnPanUpdated;

            GestureRecognizers.Add(recognizer);
        }

        private void Setup()
        {
            // Slot 0 becomes the front card, and dealing starts from the current counter, which
            // after a source reset is the first recipe.
            topCardIndex = 0;

            for (int i = 0; i < NumCards; i++)
            {
                // With fewer recipes than slots, the remaining slots are left as they were.
                if (itemIndex >= ItemsSource.Count) break;

                RecipeCard card = cards[i];
                card.BindingContext = GetItem(itemIndex);
                card.IsVisible = true;
                card.Scale = GetScale(i);
                card.RotateTo(0);
                // These animations are started without being awaited; they undo the rotation and
                // offset left on a recycled card.
                card.TranslateTo(0, -card.Y);
                // Each dealt card is sent to the back, so the first one dealt ends up in front of
                // the others.
                cardLayout.LowerChild(card);
                itemIndex++;
            }

            // When two cards were dealt, the first child is now the last one dealt, the back card,
            // which is shifted 10 down to peek out below the front card.
            View cardBG = cardLayout.Children.FirstOrDefault();
            cardBG?.TranslateTo(0, 10, AnimLength);

            // The last child is the backdrop card on the first deal; it is shown at 0.9 scale with
            // the front card's height and sent behind everything.
            View topBG = cardLayout.Children.LastOrDefault();
            topBG.MinimumHeightRequest = cards.First().Height;
            topBG.IsVisible = true;
            topBG.Scale = 0.9f;

            cardLayout.LowerChild(topBG);
        }

        private Recipe GetItem(int index)
        {
            // Floor-based modulo, so negative and overlarge indexes wrap. With 3 recipes, −1
            // becomes −1 − (−1 × 3) = 2 and 5 becomes 5 − 3 = 2. An empty source yields
            // default(Recipe).
            int count = ItemsSource.Count;
            if (count > 0)
            {
                index -= (int)(Math.Floor((decimal)index / count) * count);
                return ItemsSource[index];
            }
            return default(Recipe);
        }

        private void OnPanUpdated(object sender, PanUpdatedEventArgs e)
        {
            // Pans are ignored entirely while the previous release is still animating.
            if (ignoreTouch) return;
			switch (e.StatusType)
			{
				case GestureStatus.Started:
					HandleTouchStart();
					break;
				case GestureStatus.Running:
					HandleTouch((float) e.TotalX);
					break;
				case GestureStatus.Completed:
					HandleTouchEnd();
					break;
			}
        }

        public void HandleTouchStart()
        {
            cardDistance = 0;
        }

        public void HandleTouch(float diff_x)
        {
            // Marks the gesture as a drag, so the tap recognizer ignores it until HandleTouchEnd
            // clears the flag.
            ignoreNextTap = true;
            RecipeCard currentCard = cards[topCardIndex];
            RecipeCard bgCard = cards[PrevCardIndex(topCardIndex)];

            if (currentCard.IsVisible)
            {
                currentCard.TranslationX = diff_x;
                // Tilt is proportional to the drag as a fraction of the view's width.
                float rot = CardRotationAdjuster * (float)Math.Min(diff_x / Width, 1);
                currentCard.Rotation = rot * DegreesToRadians;
                cardDistance = diff_x;
            }

            ((RelativeLayout)Content).HeightRequest = bgCard.Height;
        }

        public async void HandleTouchEnd()
        {
            // Blocks further pans and taps until the animations below complete.
            ignoreTouch = true;

            RecipeCard topCard = cards[topCardIndex];

            if (Math.Abs((int)cardDistance) > CardMoveDistance)
            {
                // Flings the card a full width off the side it was dragged toward in 125 ms, then
                // hides it.
                await topCard.TranslateTo(
                    cardDistance > 0 ? Width : -Width,
                    0, 125, Easing.SpringOut);

                topCard.IsVisible = false;

                if (SwipedRight != null && cardDistance > 0)
                {
                    SwipedRight(itemIndex);
                }
                else if (SwipedLeft != null && cardDistance < 0)
                {
                    SwipedLeft(itemIndex);
                }
                // The back card grows to full size and comes to the front, and only then is the
                // flung card recycled behind it with the next recipe.
                await RaisePreviousCard();
                await ShowNextCard();
            }
            else
            {
                // On a short drag the card springs back, untilts, and then the back card settles
                // at its resting scale, one step after another.
                await topCard.TranslateTo(
                    -topCard.X, -topCard.Y,
                    AnimLength, Easing.SpringOut);

                await topCard.RotateTo(0, AnimLength, Easing.SpringOut);

                await cards[PrevCardIndex(topCardIndex)].ScaleTo(
                    BackCardScale, AnimLength, Easing.SpringOut);
            }

            // HandleTouchStart reset the distance, so a pan with almost no movement is treated as
            // a tap on the front card.
            if (Math.Abs(cardDistance) < 3 && ItemsSource != null)
            {
                ItemClickedCommand?.Execute(GetItem(itemIndex - 2));
            }

            ignoreTouch = false;
            ignoreNextTap = false;
        }

        private async Task RaisePreviousCard()
        {
            RecipeCard prevCard = cards[PrevCardIndex(topCardIndex)];
            await prevCard.ScaleTo(1, AnimLength, Easing.SpringOut);
            await prevCard.TranslateTo(0, 0, AnimLength, Easing.SpringOut);
            cardLayout.RaiseChild(prevCard);
        }

        private async Task ShowNextCard()
        {
            // Both cards hidden means there is nothing to promote, so dealing starts over through
            // Setup from the current counter.
            if (!cards[0].IsVisible && !cards[1].IsVisible)
            {
                Setup();
                return;
            }

            RecipeCard topCard = cards[topCardIndex];
            // The flung card becomes the back slot: it is shrunk, untilted, shifted 10 down and
            // bound to the next recipe. With 3 recipes and a counter of 3, it gets GetItem(3), the
            // first recipe again.
            topCardIndex = NextCardIndex(topCardIndex);

            topCard.Scale = BackCardScale;
            await topCard.RotateTo(0);
            await topCard.TranslateTo(0, 10);
            topCard.BindingContext = GetItem(itemIndex);
            topCard.IsVisible = true;
            itemIndex++;
        }

        /// <summary>
        /// With two slots, the next and the previous slot are the same: the other one.
        /// </summary>
        private int NextCardIndex(int topIndex)
        {
            return topIndex != 0 ? 0 : 1;
        }

        private int PrevCardIndex(int topIndex)
        {
            return topIndex != 0 ? 0 : 1;
        }

        /// <summary>
        /// During Setup, only the front slot is drawn at full size.
        /// </summary>
        private float GetScale(int index)
        {
            return index == topCardIndex ? 1 : BackCardScale;
        }
    }
}
