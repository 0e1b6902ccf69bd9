/*
 * Shows the chat conversation page on Android using an inflated native layout: a RecyclerView of
 * messages, a text box, send and picture buttons, and an attachment preview. Input goes from the
 * native widgets into ChatConversationNewPageModel properties and commands. The model's
 * PropertyChanged events come back to update the text, title, send button and preview. When the
 * model's Channel is set, MessagesAdapter gets a copy of the channel's messages, and each later
 * collection change is replayed onto that copy on the main thread. Rows bind through
 * MessageViewHolder, which loads images with FFImageLoading, sends image taps to the page model
 * and publishes long presses through Messenger.
 */
extern alias standins;
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using Acr.UserDialogs;
using Android.Content;
using Android.Graphics;
using AndroidX.RecyclerView.Widget;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using FFImageLoading;
using FFImageLoading.Extensions;
using FFImageLoading.Transformations;
using FFImageLoading.Views;
using FFImageLoading.Work;
using WelraLia.Core.Chat.Android;
using WelraLia.Core.Extensions;
using WelraLia.Core.Chat.Android.Helpers;
using WelraLia.Core.Models;
using CyroNo.Gui.Messges;
using CyroNo.Gui.PageModels;
using BravoTix.Client;
using BravoTix.Client.ViewModels;
using SolsaNo.Droid.Chat;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using XPlattform = Xamarin.Forms.Platform.Android.Platform;
using BravoTix.Common.Models;
using CyroNo.Gui.Services;
using WelraLia.Core.Helpers;
using V7Toolbar = AndroidX.AppCompat.Widget.Toolbar;
using System.Collections.Generic;
using View = Android.Views.View;
using Size = System.Drawing.Size;
using Rectangle = Xamarin.Forms.Rectangle;

[assembly: ExportRenderer(typeof(CyroNo.Gui.Pages.ChatConversationNewPage), typeof(SolsaNo.Droid.Chat.ChatConversationPageRenderer))]

namespace SolsaNo.Droid.Chat
{
	/// <summary>
	/// The widget and model fields below are set in OnElementChanged and stay null before it runs.
	/// </summary>
	public class ChatConversationPageRenderer : Xamarin.Forms.Platform.Android.PageRenderer
	{
		RecyclerView lvChat;
		EditText tbMessage;
		ImageView ivPreview;
		View btnSend;
		View btnPicMessage;
		View chatView;
		View btnRemovePreview;
		View flPreview;
		View vSeperator;
		V7Toolbar toolbar;

		/// <summary>
		/// adapter and messages are replaced together each time a channel is set; messages is the
		/// collection this renderer is subscribed to.
		/// </summary>
		MessagesAdapter adapter;
		FormsAppCompatActivity activity;
		ChatConversationNewPageModel pageModel;
		ObservableCollection<MessageViewModel> messages;

		// Prevent circular assignment of Message.Text and Editor value.
		private bool messageTextChanging;

		public ChatConversationPageRenderer(Context context) : base(context)
		{

		}

		protected override void OnAttachedToWindow()
		{
			base.OnAttachedToWindow();
		}

		protected override void OnElementChanged(ElementChangedEventArgs<Page> e)
		{
			base.OnElementChanged(e);

			// The cast requires the renderer's Context to be a FormsAppCompatActivity, whose
			// LayoutInflater builds the layout next.
			activity = (FormsAppCompatActivity)Context;

			chatView = activity.LayoutInflater.Inflate(Resource.Layout.activity_chat_conversation, null);
			// The inflated layout is the renderer's only child; OnMeasure and OnLayout size it to
			// the page.
			AddView(chatView);
			void SetUpStatusBarColor()
			{
			}

			SetUpStatusBarColor();

			// BindingContext must be a ChatConversationNewPageModel, since the next line
			// dereferences the result of the as-cast.
			pageModel = Element.BindingContext as ChatConversationNewPageModel;
			pageModel.PropertyChanged += OnViewModelPropertyChanged;

			lvChat = FindViewById<RecyclerView>(Resource.Id.lvChat);
			// When the list's bottom edge moves up, such as when the keyboard shrinks the list, it
			// scrolls to the last message; with no adapter or no items nothing scrolls.
			lvChat.LayoutChange += (s, args) =>
			{
				if (args.Bottom < args.OldBottom)
				{
					if (lvChat.GetAdapter() != null && lvChat.GetAdapter().ItemCount > 0)
					{
						lvChat.SmoothScrollToPosition(lvChat.GetAdapter().ItemCount - 1);
					}
				}
			};
			// The layout manager is set here, before OnViewModelChannelSet attaches any adapter.
			lvChat.SetLayoutManager(new LinearLayoutManager(Context));


			tbMessage = FindViewById<EditText>(Resource.Id.tbMessage);
			ivPreview = FindViewById<ImageView>(Resource.Id.ivPreview);
			flPreview = FindViewById(Resource.Id.flPreview);
			vSeperator = FindViewById(Resource.Id.vSeperator);
			btnRemovePreview = FindViewById(Resource.Id.btnRemovePreview);

			vSeperator.SetBackgroundColor(((Xamarin.Forms.Color)Xamarin.Forms.Application.Current.Resources["SeperatorColor"]).ToAndroid());

			// Each keystroke is copied to OutGoingText; while the flag is set, the model's echoed
			// OutGoingText change returns early instead of rewriting tbMessage.Text.
			tbMessage.TextChanged += (sender, ev) =>
			{
				if (messageTextChanging) return;
				messageTextChanging = true;
				pageModel.OutGoingText = tbMessage.Text.ToString();
				messageTextChanging = false;
			};

			// The keyboard's Send action runs the same SendCommand as btnSend.
			tbMessage.EditorAction += (s, ev) =>
			{
				if (ev.ActionId == ImeAction.Send)
				{
					pageModel.SendCommand.Execute(null);
				}
			};

			btnRemovePreview.Click += (s, ev) => {
				pageModel.RemoveAttachmentCommand.Execute(null);
			};



			btnPicMessage = FindViewById(Resource.Id.btnPicMessage);
			btnPicMessage.Click += (sender, ev) => {
				pageModel.SelectImageCommand.Execute(null);
			};

			btnSend = FindViewById(Resource.Id.btnSend);
			btnSend.Click += (sender, ev) => {
				pageModel.SendCommand.Execute(null);
			};
			// Only the initial state is set here; later values arrive through SendEnabled in
			// OnViewModelPropertyChanged.
			btnSend.Enabled = pageModel.SendEnabled;

			// A channel already present at creation fills the list and title now; otherwise both
			// wait for the Channel and Title change events.
			if (pageModel.Channel != null)
			{
				OnViewModelChannelSet(pageModel);
				OnViewModelPageNameChanged(pageModel);
			}
		}

		/// <summary>
		/// Each model change is routed to the widget it affects; property names not listed are
		/// ignored.
		/// </summary>
		private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			var viewModel = sender as ChatConversationNewPageModel;
			if (e.PropertyName == nameof(viewModel.Channel))
			{
				OnViewModelChannelSet(viewModel);
			}
			else if (e.PropertyName == nameof(viewModel.OutGoingText))
			{
				// Setting tbMessage.Text raises TextChanged, which sees the flag and returns, so
				// the value is not written back to the model.
				if (messageTextChanging) return;
				messageTextChanging = true;
				tbMessage.Text = viewModel.OutGoingText;
				messageTextChanging = false;
			}
			else if (e.PropertyName == nameof(viewModel.Title))
			{
				OnViewModelPageNameChanged(viewModel);
			}
			else if (e.PropertyName == nameof(viewModel.SendEnabled))
			{
				btnSend.Enabled = viewModel.SendEnabled;
			}
			else if(e.PropertyName == nameof(viewModel.OutgoingAttachment))
			{
				// Only a MediaFile attachment shows the preview; any other value, including null,
				// hides the preview and separator and drops the bitmap.
				if(viewModel.OutgoingAttachment is standins::Plugin.Media.Abstractions.MediaFile mediaFile)
				{
					flPreview.Visibility = ViewStates.Visible;
					vSeperator.Visibility = ViewStates.Visible;

					// The bounds are read first, so the image is decoded at the power-of-two sample
					// that still fills the preview's maximum size.
					var options = new BitmapFactory.Options { InJustDecodeBounds = true };
					using (var stream = mediaFile.GetStream())
					{
						BitmapFactory.DecodeStream(stream, new Rect(), options);
					}
					// For example, a 4000x3000 photo with a 500x500 maximum gives a sample of 4,
					// so it decodes at 1000x750.
					options.InSampleSize = SizeHelpers.CalculateInSampleSize(new Size(options.OutWidth, options.OutHeight), new Size(ivPreview.MaxWidth, ivPreview.MaxHeight));
					options.InJustDecodeBounds = false;
					// A fresh stream is opened because the bounds pass has already read the first
					// one.
					using (var stream = mediaFile.GetStream())
					{
						var imageBitmap = BitmapFactory.DecodeStream(stream, new Rect(), options);
						ivPreview.SetImageBitmap(imageBitmap);
					}
				}
				else
				{
					flPreview.Visibility = ViewStates.Gone;
					vSeperator.Visibility = ViewStates.Gone;
					ivPreview.SetImageBitmap(null);
				}
			}
		}

		private void OnViewModelPageNameChanged(ChatConversationNewPageModel pageModel)
		{
			Element.Title = pageModel.Title;
		}

		/// <summary>
		/// Requires a non-null Channel, since its Messages are read directly.
		/// </summary>
		private void OnViewModelChannelSet(ChatConversationNewPageModel pageModel)
		{
			// The adapter keeps its own copy of the list and is kept in sync through the
			// collection-change events below, from the current channel only.
			if (messages != null) messages.CollectionChanged -= OnMessagesCollectionChanged;
			messages = pageModel.Channel.Messages;
			adapter = new MessagesAdapter(messages.ToList(), Context.ApplicationContext);
			// A tap on an image row sends that message view model to ImageTapCommand.
			adapter.MessageClickDelegate = mvm => pageModel?.ImageTapCommand?.Execute(mvm);
			lvChat.SetAdapter(adapter);
			// A new channel opens at its newest message.
			lvChat.ScrollToPosition(adapter.ItemCount - 1);
			// Subscribing after the copy is taken means later changes are applied on top of that
			// snapshot.
			messages.CollectionChanged += OnMessagesCollectionChanged;
		}

		void OnMessagesCollectionChanged(object s, NotifyCollectionChangedEventArgs args)
		{
			OnChatMessagesCollectionChanged(lvChat, args);
		}

		/// <summary>
		/// The update is posted to the main thread, where RecyclerView adapter changes must be
		/// made. The captured adapter and event args are used there.
		/// </summary>
		void OnChatMessagesCollectionChanged(RecyclerView rv, NotifyCollectionChangedEventArgs e)
		{
			// A change is applied to the adapter it was raised for, even if the channel is set
			// again before it runs.
			var adapter = this.adapter;
			if (adapter == null) return;

			Device.BeginInvokeOnMainThread(() =>
			{
				if (e.Action == NotifyCollectionChangedAction.Add)
				{
					// For example, with 10 messages and one added at index 10, it inserts at 10,
					// notifies range (10, 1) and scrolls to index 10.
					adapter.Messages.InsertRange(e.NewStartingIndex, e.NewItems.Cast<MessageViewModel>());
					adapter.NotifyItemRangeInserted(e.NewStartingIndex, e.NewItems.Count);
					rv.SmoothScrollToPosition(adapter.Messages.Count - 1);
				}
				if (e.Action == NotifyCollectionChangedAction.Remove)
				{
					adapter.Messages.RemoveAt(e.OldStartingIndex);
					adapter.NotifyItemRemoved(e.OldStartingIndex);
				}
				if (e.Action == NotifyCollectionChangedAction.Replace)
				{
					adapter.Messages[e.NewStartingIndex] = e.NewItems.Cast<MessageViewModel>().First();
					adapter.NotifyItemChanged(e.NewStartingIndex);
				}
				if (e.Action == NotifyCollectionChangedAction.Move)
				{
					// Moving from 0 to 2 in [a,b,c]: RemoveAt(0) leaves [b,c], and Insert(2, a)
					// gives [b,c,a], matching ObservableCollection.Move.
					adapter.Messages.RemoveAt(e.OldStartingIndex);
					adapter.Messages.Insert(e.NewStartingIndex, e.NewItems.Cast<MessageViewModel>().First());
					adapter.NotifyItemMoved(e.OldStartingIndex, e.NewStartingIndex);
				}
				if (e.Action == NotifyCollectionChangedAction.Reset)
				{
					// An ObservableCollection resets only when it is cleared.
					adapter.Messages.Clear();
					adapter.NotifyDataSetChanged();
				}
			});
		}

		protected override void OnLayout(bool changed, int l, int t, int r, int b)
		{
			try
			{
				chatView.Layout(l, 0, r - l, b);
			}
			catch (Exception)
			{
			}
		}

		protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
		{
			base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
			// The inflated view is measured with the page's own specs so it fills the space given
			// to the page.
			chatView.Measure(widthMeasureSpec, heightMeasureSpec);
		}

		protected override void Dispose(bool disposing)
		{
			// The page model and its messages may outlive this renderer, so it lets go of them.
			if (disposing)
			{
				if (pageModel != null) pageModel.PropertyChanged -= OnViewModelPropertyChanged;
				if (messages != null) messages.CollectionChanged -= OnMessagesCollectionChanged;
			}
			base.Dispose(disposing);
		}
	}





	/// <summary>
	/// Wraps a User as the person shown by ProfilePicture; Initials and UserId come from that
	/// User's data.
	/// </summary>
	class ChatPerson : User, IPerson, SolsaNo.Models.Interfaces.IPerson
	{
		public string Initials => this.GetInitials();

		public Guid UserId => this.Id;
	}

	/// <summary>
	/// Works on a List copy that the renderer edits directly before calling the matching Notify
	/// method.
	/// </summary>
	class MessagesAdapter : RecyclerView.Adapter
	{
		Context context;
		public List<MessageViewModel> Messages { get; set; }

		public Action<MessageViewModel> MessageClickDelegate { get; set; }

		public override int ItemCount => Messages.Count;

		public MessagesAdapter(List<MessageViewModel> messages, Context context)
		{
			Messages = messages;
			this.context = context;
		}

		/// <summary>
		/// The layout comes from the message type and from whether the sender is the signed-in
		/// ChatClient user, so own and other messages can differ.
		/// </summary>
		public override int GetItemViewType(int position)
		{
		  var message = Messages[position];
			var viewType = ViewTypeFactory.GetItemViewType(message.MessageType, message.SenderId == BravoTix.Client.ChatClient.Current.User.Id);
			return (int)viewType;
		}


		public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
		{
			ChatPerson CreateChatPerson(User sender)
			{
				return new ChatPerson
				{
					FirstName = sender.FirstName,
					LastName = sender.LastName,
					Id = sender.Id,
					PictureUri = sender.PictureUri
				};
			}

			// Each bind subscribes a new handler to this message. OnViewRecycled removes it using
			// the Message and handler stored on the holder, so both are set here together.
			var message = Messages[position];
			var mvh = (holder as MessageViewHolder);
			mvh.Message = message;

			InitializeTextImageViewHolderCell(mvh, message);

			mvh.tvDate.Text = message.HumanizedDate;
			mvh.tvDate.Visibility = message.IsDateVisible ? ViewStates.Visible : ViewStates.Gone;

			// A fresh ChatPerson is built from the sender on every bind.
			mvh.ProfilePicture.Person = CreateChatPerson(message.Sender);

			mvh.LongClickAction = () =>
			{
				// Long presses are published through Messenger with this adapter and the message,
				// not sent to the page model.
				Messenger.Instance.Publish(new MessageLongClickedMessage(this, message));
			};

			mvh.ProperteryChangedEventHandler = (s, e) =>
			{
				// Status and date changes both refresh tvDate, since it shows HumanizedDate.
				if (e.PropertyName == nameof(message.MessageStatus))
				{
					Device.BeginInvokeOnMainThread(() =>
					{
						mvh.tvDate.Text = message.HumanizedDate;
					});
				}
				else if (e.PropertyName == nameof(message.Date) || e.PropertyName == nameof(message.HumanizedDate))
				{
					Device.BeginInvokeOnMainThread(() =>
					{
						mvh.tvDate.Text = message.HumanizedDate;
					});
				}
				else if (e.PropertyName == nameof(message.IsDateVisible))
				{
					Device.BeginInvokeOnMainThread(() =>
					{
						mvh.tvDate.Visibility = message.IsDateVisible ? ViewStates.Visible : ViewStates.Gone;
					});
				}
			};

			message.PropertyChanged += mvh.ProperteryChangedEventHandler;
		}

		public override void OnViewRecycled(Java.Lang.Object holder)
		{
			var vh = holder as MessageViewHolder;
			// Removes the handler added in OnBindViewHolder so a recycled row stops following its
			// former message.
			vh.Message.PropertyChanged -= vh.ProperteryChangedEventHandler;
		}

		public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
		{
			return ViewTypeFactory.CreateItemView(parent, (ItemViewType)viewType);
		}

		void InitializeTextImageViewHolderCell(MessageViewHolder vh, MessageViewModel vm)
		{
			// Both casts require every row from ViewTypeFactory to be a MessageImageViewHolder;
			// one row shows text, an image, or both.
			var cell = (vh as MessageImageViewHolder).tvBodyImage;
			var body = (vh as MessageImageViewHolder).tvBodyText;

			body.Text = vm.Text;
			body.Visibility = !string.IsNullOrEmpty(vm.Text) ? ViewStates.Visible : ViewStates.Gone;


			// A recycled row would otherwise keep the tap of the image row it was before.
			vh.ClickAction = null;
			if (string.IsNullOrEmpty(vm.ImageUrl))
			{
				cell.SetImageBitmap(null);
				cell.Visibility = ViewStates.Gone;
				return;
			}

			// The old bitmap is cleared first, since a zero or invalid ratio skips the placeholder.
			cell.SetImageBitmap(null);
			// "4:3" gives 4x3; a null ratio gives Size.Empty, so no placeholder is drawn and the
			// image loads into a blank cell.
			var size = ImageSizeFromAspectRatio(vm.ImageAspectRatio);
			if (size.Width > 0 && size.Height > 0)
			{
				DrawPlaceholder(cell, width: size.Width, height: size.Height);
			}
			LoadImageIntoCell(cell, vm.ImageUrl, vm);

			vh.ClickAction = () => MessageClickDelegate?.Invoke(vm);
			cell.Visibility = ViewStates.Visible;
		}

		

		/// <summary>
		/// Parses a "w:h" ratio into a Size.
		/// </summary>
		internal static Size ImageSizeFromAspectRatio(string aspectRatio)
		{
			var arParts = aspectRatio?.Split(':');
			var size = Size.Empty;
			if (arParts != null)
			{
				int w;
				int h;
				if (int.TryParse(arParts[0], out w) && int.TryParse(arParts[1], out h))
				{
					size = new Size(w, h);
				}
			}
			return size;
		}

		void DrawPlaceholder(ImageViewAsync cell, int width, int height)
		{
			// The placeholder drawable is stretched to the ratio's shape, reduced by the
			// power-of-two sample that fits the ratio under a 100 dp height.
			var bm = BitmapFactory.DecodeResource(context.Resources, Resource.Drawable.frame_placeholder);

			var maxSize = new Size(width, height).WithMaxHeightMantainAspectRatio(100.DpToPixels());
			var modifiedSize = new Size(width, height);

			var sampleSize = SizeHelpers.CalculateInSampleSize(modifiedSize, maxSize);
			modifiedSize = modifiedSize.AdjustForInSampleSize(sampleSize);
			var modifiedBitmap = Bitmap.CreateScaledBitmap(bm, modifiedSize.Width, modifiedSize.Height, false);
			cell.SetImageBitmap(modifiedBitmap);
		}


		void LoadImageIntoCell(ImageViewAsync imageView, string imageUrl, MessageViewModel message)
		{
			// A missing view is reported through ChatClient.ExceptionReporter instead of throwing.
			if (imageView == null)
			{
				ChatClient.ExceptionReporter.Report(new Exception("ImageView is null when loading an image."));
				return;
			}

			if (string.IsNullOrEmpty(imageUrl))
			{
				imageView.SetImageBitmap(null);
				return;
			}

			TaskParameter request = null;
			if (imageUrl != null)
			{
				// Strings starting with "http", which includes https, load from the network; any
				// other string is read as a local file path.
				request = imageUrl.StartsWith("http")
					? ImageService.Instance.LoadUrl(imageUrl)
					: ImageService.Instance.LoadFile(imageUrl);
			}

			// A missing ratio falls back to a square 100:100; a ratio that does not parse skips
			// the load entirely.
			var arTokens = message.ImageAspectRatio?.Split(':') ?? new[] { "100", "100" };

			int width;
			int height;
			if (int.TryParse(arTokens[0], out width) && int.TryParse(arTokens[1], out height))
			{
				var dm = context.Resources.DisplayMetrics;
				// The box is the screen width minus 120 dp by 300 dp; at 1080 px wide and density
				// 2.75 that is 750 x 825 px.
				var displaySize = new Size(
					width: dm.WidthPixels - (int)(120 * dm.Density),
					height: (int)(300 * dm.Density)
				);

				var maxSize = new Size(width, height).WithMaxSizeMantainAspectRatio(displaySize);

				if (request != null)
				{
					// The image is downsampled in dip to maxSize, given rounded corners and shown
					// in the row's image view.
					request.DownSampleInDip(maxSize.Width, maxSize.Height)
						.Transform(new RoundedTransformation(20, 0, 0))
						.Into(imageView);
				}
			}
		}
	}

	/// <summary>
	/// Base row: it finds the date text, places a 35x35 ProfilePicture in the frame, and forwards
	/// click and long click to the actions the adapter sets at bind time.
	/// </summary>
	public abstract class MessageViewHolder : RecyclerView.ViewHolder
	{
		public MessageViewModel Message { get; set; }

		public TextView tvDate { get; set; }

		public SolsaNo.Views.ProfilePicture ProfilePicture { get; set; }

		public PropertyChangedEventHandler ProperteryChangedEventHandler { get; set; }

		public Action ClickAction { get; set; }

		public Action LongClickAction { get; set; }

		public MessageViewHolder(View itemView) : base(itemView)
		{
			tvDate = itemView.FindViewById<TextView>(Resource.Id.tvDate);

			var frame = itemView.FindViewById<FrameLayout>(Resource.Id.frame);
			ProfilePicture = new SolsaNo.Views.ProfilePicture
			{
				HeightRequest = 35,
				WidthRequest = 35
			};
			var profilePictureView = ConvertFormsToNative(ProfilePicture, new Rectangle(0, 0, 35, 35));
			frame.AddView(profilePictureView);


			// The actions are read when the event fires, so a rebind can swap them without
			// resubscribing.
			itemView.Click += (s, e) =>
			{
				ClickAction?.Invoke();
			};
			itemView.LongClick += (s, e) =>
			{
				LongClickAction?.Invoke();
			};
		}

		/// <summary>
		/// Turns a Forms view into a native one by creating its renderer with the row's context.
		/// The Forms view is laid out at the given rectangle and the native view at the requested
		/// size.
		/// </summary>
		View ConvertFormsToNative(Xamarin.Forms.View view, Rectangle size)
		{
			var vRenderer = XPlattform.CreateRendererWithContext(view, ItemView.Context);

			var nativeView = vRenderer.View;
			vRenderer.Tracker.UpdateLayout();

			var layoutParams = new ViewGroup.LayoutParams((int)size.Width, (int)size.Height);
			nativeView.LayoutParameters = layoutParams;

			view.Layout(size);

			nativeView.Layout(0, 0, (int)view.WidthRequest, (int)view.HeightRequest);
			return nativeView;
		}
	}



	/// <summary>
	/// Row with both an image view and a text body; the adapter fills or hides each one.
	/// </summary>
	public class MessageImageViewHolder : MessageViewHolder
	{
		public ImageViewAsync tvBodyImage { get; set; }

		public TextView tvBodyText { get; set; }

		public MessageImageViewHolder(View itemView) : base(itemView)
		{
			tvBodyImage = itemView.FindViewById<ImageViewAsync>(Resource.Id.tvBodyImage);
			tvBodyText = itemView.FindViewById<TextView>(Resource.Id.tvBodyText);
		}
	}

}
