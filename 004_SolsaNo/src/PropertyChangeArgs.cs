/// <summary>
/// Holds one shared PropertyChangedEventArgs for each property name that gets notified. Code
/// raising PropertyChanged can pass a cached instance instead of allocating a new one on every
/// change. Reuse works because PropertyName is read-only once constructed, so one instance serves
/// every raise. All 139 fields are created together when the class is first used. Each field's name
/// equals its string, and entries are kept in case-insensitive alphabetical order, which is why
/// pageModel sits between Padding and Password.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto,
    CharSet = System.Runtime.InteropServices.CharSet.Auto)]
internal static class PropertyChangeArgs
{
    /// <summary>
    /// Bindings match PropertyName against the property's name as a case-sensitive string, so the
    /// text must equal the property name exactly. An event whose name matches nothing refreshes no
    /// binding.
    /// </summary>
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs AboutMe = new global::System.ComponentModel.PropertyChangedEventArgs("AboutMe");
    /// <summary>
    /// Command properties have entries too, so a view model that replaces an ICommand instance can
    /// tell bindings to read the new one.
    /// </summary>
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs AddCommand = new global::System.ComponentModel.PropertyChangedEventArgs("AddCommand");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs Address = new global::System.ComponentModel.PropertyChangedEventArgs("Address");
    /// <summary>
    /// These are string literals, not nameof, so renaming a property does not update its entry; the
    /// string must be changed by hand.
    /// </summary>
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs Address1 = new global::System.ComponentModel.PropertyChangedEventArgs("Address1");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs Address2 = new global::System.ComponentModel.PropertyChangedEventArgs("Address2");
    /// <summary>
    /// Address, Address1, Address2 and Addresses are four separate names. Raising one does not
    /// refresh bindings to any of the others.
    /// </summary>
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs Addresses = new global::System.ComponentModel.PropertyChangedEventArgs("Addresses");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs Alias = new global::System.ComponentModel.PropertyChangedEventArgs("Alias");
    /// <summary>
    /// The field shares its name with the SolsaNo.ApprovalStatus enum. Callers reach it as
    /// PropertyChangeArgs.ApprovalStatus, so the two do not clash.
    /// </summary>
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs ApprovalStatus = new global::System.ComponentModel.PropertyChangedEventArgs("ApprovalStatus");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs Author = new global::System.ComponentModel.PropertyChangedEventArgs("Author");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs AuthorId = new global::System.ComponentModel.PropertyChangedEventArgs("AuthorId");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs AuthorName = new global::System.ComponentModel.PropertyChangedEventArgs("AuthorName");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs AuthorTestimonial = new global::System.ComponentModel.PropertyChangedEventArgs("AuthorTestimonial");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs AvailableRecipeViews = new global::System.ComponentModel.PropertyChangedEventArgs("AvailableRecipeViews");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs BackgroundColor = new global::System.ComponentModel.PropertyChangedEventArgs("BackgroundColor");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs BirthDay = new global::System.ComponentModel.PropertyChangedEventArgs("BirthDay");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs BirthMonth = new global::System.ComponentModel.PropertyChangedEventArgs("BirthMonth");
    /// <summary>
    /// Raising CanMoveDown or CanMoveUp only refreshes bindings to those properties. A command's
    /// enabled state is re-read only when that command raises its own CanExecuteChanged.
    /// </summary>
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs CanMoveDown = new global::System.ComponentModel.PropertyChangedEventArgs("CanMoveDown");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs CanMoveUp = new global::System.ComponentModel.PropertyChangedEventArgs("CanMoveUp");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs CapInsets = new global::System.ComponentModel.PropertyChangedEventArgs("CapInsets");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs ChatEnabled = new global::System.ComponentModel.PropertyChangedEventArgs("ChatEnabled");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs ChatMeCommand = new global::System.ComponentModel.PropertyChangedEventArgs("ChatMeCommand");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs City = new global::System.ComponentModel.PropertyChangedEventArgs("City");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs Color = new global::System.ComponentModel.PropertyChangedEventArgs("Color");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs ContentInsets = new global::System.ComponentModel.PropertyChangedEventArgs("ContentInsets");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs Country = new global::System.ComponentModel.PropertyChangedEventArgs("Country");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs CurrentPassword = new global::System.ComponentModel.PropertyChangedEventArgs("CurrentPassword");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs CustomerEmail = new global::System.ComponentModel.PropertyChangedEventArgs("CustomerEmail");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs CustomerPhoneNumber = new global::System.ComponentModel.PropertyChangedEventArgs("CustomerPhoneNumber");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs Dashed = new global::System.ComponentModel.PropertyChangedEventArgs("Dashed");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs Date = new global::System.ComponentModel.PropertyChangedEventArgs("Date");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs DeleteCommand = new global::System.ComponentModel.PropertyChangedEventArgs("DeleteCommand");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs Editable = new global::System.ComponentModel.PropertyChangedEventArgs("Editable");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs Email = new global::System.ComponentModel.PropertyChangedEventArgs("Email");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs EmailAddresses = new global::System.ComponentModel.PropertyChangedEventArgs("EmailAddresses");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs Favorite = new global::System.ComponentModel.PropertyChangedEventArgs("Favorite");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs FavoriteRecipeIds = new global::System.ComponentModel.PropertyChangedEventArgs("FavoriteRecipeIds");
    /// <summary>
    /// A property computed from others updates in bindings only when its own args are raised as
    /// well. For example, raising FirstName alone does not refresh a binding to FullName or
    /// FormattedName.
    /// </summary>
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs FirstName = new global::System.ComponentModel.PropertyChangedEventArgs("FirstName");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs FormattedName = new global::System.ComponentModel.PropertyChangedEventArgs("FormattedName");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs FreeCodes = new global::System.ComponentModel.PropertyChangedEventArgs("FreeCodes");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs FullName = new global::System.ComponentModel.PropertyChangedEventArgs("FullName");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs HasLoggedIn = new global::System.ComponentModel.PropertyChangedEventArgs("HasLoggedIn");
    /// <summary>
    /// Id is distinct from UserId, MentorId, OilId, RecipeId and OwnerId. Each name notifies only
    /// bindings to that exact property.
    /// </summary>
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs Id = new global::System.ComponentModel.PropertyChangedEventArgs("Id");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs Image = new global::System.ComponentModel.PropertyChangedEventArgs("Image");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs Ingredient = new global::System.ComponentModel.PropertyChangedEventArgs("Ingredient");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs Ingredients = new global::System.ComponentModel.PropertyChangedEventArgs("Ingredients");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs Instructions = new global::System.ComponentModel.PropertyChangedEventArgs("Instructions");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs InterestsCommaSeparated = new global::System.ComponentModel.PropertyChangedEventArgs("InterestsCommaSeparated");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs IsAdmin = new global::System.ComponentModel.PropertyChangedEventArgs("IsAdmin");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs IsConnectedToMentor = new global::System.ComponentModel.PropertyChangedEventArgs("IsConnectedToMentor");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs IsFeatured = new global::System.ComponentModel.PropertyChangedEventArgs("IsFeatured");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs IsMentor = new global::System.ComponentModel.PropertyChangedEventArgs("IsMentor");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs IsOilUser = new global::System.ComponentModel.PropertyChangedEventArgs("IsOilUser");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs IsPremium = new global::System.ComponentModel.PropertyChangedEventArgs("IsPremium");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs IsSubscribed = new global::System.ComponentModel.PropertyChangedEventArgs("IsSubscribed");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs Key = new global::System.ComponentModel.PropertyChangedEventArgs("Key");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs LastName = new global::System.ComponentModel.PropertyChangedEventArgs("LastName");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs LoginEmail = new global::System.ComponentModel.PropertyChangedEventArgs("LoginEmail");
    /// <summary>
    /// Raising Mentor refreshes bindings to Mentor and to paths that go through it. Raising
    /// MentorName or another Mentor-prefixed name refreshes only the property with that exact name.
    /// </summary>
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs Mentor = new global::System.ComponentModel.PropertyChangedEventArgs("Mentor");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs MentorAboutMe = new global::System.ComponentModel.PropertyChangedEventArgs("MentorAboutMe");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs MentorCode = new global::System.ComponentModel.PropertyChangedEventArgs("MentorCode");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs MentorEmail = new global::System.ComponentModel.PropertyChangedEventArgs("MentorEmail");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs MentorFacebook = new global::System.ComponentModel.PropertyChangedEventArgs("MentorFacebook");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs MentorGooglePlus = new global::System.ComponentModel.PropertyChangedEventArgs("MentorGooglePlus");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs MentorId = new global::System.ComponentModel.PropertyChangedEventArgs("MentorId");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs MentorInterests = new global::System.ComponentModel.PropertyChangedEventArgs("MentorInterests");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs MentorName = new global::System.ComponentModel.PropertyChangedEventArgs("MentorName");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs MentorPhoneNumber = new global::System.ComponentModel.PropertyChangedEventArgs("MentorPhoneNumber");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs MentorPicIsSet = new global::System.ComponentModel.PropertyChangedEventArgs("MentorPicIsSet");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs MentorPinterest = new global::System.ComponentModel.PropertyChangedEventArgs("MentorPinterest");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs MentorProfilePic = new global::System.ComponentModel.PropertyChangedEventArgs("MentorProfilePic");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs MentorShowInterests = new global::System.ComponentModel.PropertyChangedEventArgs("MentorShowInterests");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs MentorShowOtherInterest = new global::System.ComponentModel.PropertyChangedEventArgs("MentorShowOtherInterest");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs MentorStore = new global::System.ComponentModel.PropertyChangedEventArgs("MentorStore");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs MentorSubscriptionExpirationDate = new global::System.ComponentModel.PropertyChangedEventArgs("MentorSubscriptionExpirationDate");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs MentorTwitter = new global::System.ComponentModel.PropertyChangedEventArgs("MentorTwitter");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs MentorWebSite = new global::System.ComponentModel.PropertyChangedEventArgs("MentorWebSite");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs MoveDownCommand = new global::System.ComponentModel.PropertyChangedEventArgs("MoveDownCommand");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs MoveUpCommand = new global::System.ComponentModel.PropertyChangedEventArgs("MoveUpCommand");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs MyMentorId = new global::System.ComponentModel.PropertyChangedEventArgs("MyMentorId");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs Name = new global::System.ComponentModel.PropertyChangedEventArgs("Name");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs NewPassword = new global::System.ComponentModel.PropertyChangedEventArgs("NewPassword");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs Note = new global::System.ComponentModel.PropertyChangedEventArgs("Note");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs Notes = new global::System.ComponentModel.PropertyChangedEventArgs("Notes");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs Number = new global::System.ComponentModel.PropertyChangedEventArgs("Number");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs OilId = new global::System.ComponentModel.PropertyChangedEventArgs("OilId");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs OneTimeMessage = new global::System.ComponentModel.PropertyChangedEventArgs("OneTimeMessage");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs OtherInterest = new global::System.ComponentModel.PropertyChangedEventArgs("OtherInterest");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs OwnerId = new global::System.ComponentModel.PropertyChangedEventArgs("OwnerId");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs Padding = new global::System.ComponentModel.PropertyChangedEventArgs("Padding");
    /// <summary>
    /// This is the only entry that starts with a lower-case letter. Because matching is
    /// case-sensitive, it notifies a property spelled pageModel and not one spelled PageModel.
    /// </summary>
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs pageModel = new global::System.ComponentModel.PropertyChangedEventArgs("pageModel");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs Password = new global::System.ComponentModel.PropertyChangedEventArgs("Password");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs PasswordVerify = new global::System.ComponentModel.PropertyChangedEventArgs("PasswordVerify");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs PhoneNumber = new global::System.ComponentModel.PropertyChangedEventArgs("PhoneNumber");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs PhoneNumbers = new global::System.ComponentModel.PropertyChangedEventArgs("PhoneNumbers");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs PictureStream = new global::System.ComponentModel.PropertyChangedEventArgs("PictureStream");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs PictureUri = new global::System.ComponentModel.PropertyChangedEventArgs("PictureUri");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs PremiumPurchaseDate = new global::System.ComponentModel.PropertyChangedEventArgs("PremiumPurchaseDate");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs PremiumPurchaseId = new global::System.ComponentModel.PropertyChangedEventArgs("PremiumPurchaseId");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs PremiumPurchaseToken = new global::System.ComponentModel.PropertyChangedEventArgs("PremiumPurchaseToken");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs Primary = new global::System.ComponentModel.PropertyChangedEventArgs("Primary");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs PrimaryAddress = new global::System.ComponentModel.PropertyChangedEventArgs("PrimaryAddress");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs PrimaryEmail = new global::System.ComponentModel.PropertyChangedEventArgs("PrimaryEmail");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs PrimaryPhone = new global::System.ComponentModel.PropertyChangedEventArgs("PrimaryPhone");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs Quantity = new global::System.ComponentModel.PropertyChangedEventArgs("Quantity");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs Radius = new global::System.ComponentModel.PropertyChangedEventArgs("Radius");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs Rating = new global::System.ComponentModel.PropertyChangedEventArgs("Rating");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs Recipe = new global::System.ComponentModel.PropertyChangedEventArgs("Recipe");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs RecipeId = new global::System.ComponentModel.PropertyChangedEventArgs("RecipeId");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs RecipeIngredients = new global::System.ComponentModel.PropertyChangedEventArgs("RecipeIngredients");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs RecipeTestimonialRatings = new global::System.ComponentModel.PropertyChangedEventArgs("RecipeTestimonialRatings");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs RecipeUseCategories = new global::System.ComponentModel.PropertyChangedEventArgs("RecipeUseCategories");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs RecipeVotes = new global::System.ComponentModel.PropertyChangedEventArgs("RecipeVotes");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs Selected = new global::System.ComponentModel.PropertyChangedEventArgs("Selected");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs SnsTopicArn = new global::System.ComponentModel.PropertyChangedEventArgs("SnsTopicArn");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs Source = new global::System.ComponentModel.PropertyChangedEventArgs("Source");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs State = new global::System.ComponentModel.PropertyChangedEventArgs("State");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs SubscribeToMailingList = new global::System.ComponentModel.PropertyChangedEventArgs("SubscribeToMailingList");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs Tag = new global::System.ComponentModel.PropertyChangedEventArgs("Tag");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs Testimonial = new global::System.ComponentModel.PropertyChangedEventArgs("Testimonial");
    /// <summary>
    /// The numbered Testimonial names and the plural Testimonials are independent. Refreshing a
    /// list binding needs the Testimonials args itself.
    /// </summary>
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs Testimonial1 = new global::System.ComponentModel.PropertyChangedEventArgs("Testimonial1");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs Testimonial2 = new global::System.ComponentModel.PropertyChangedEventArgs("Testimonial2");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs Testimonial3 = new global::System.ComponentModel.PropertyChangedEventArgs("Testimonial3");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs Testimonials = new global::System.ComponentModel.PropertyChangedEventArgs("Testimonials");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs Thickness = new global::System.ComponentModel.PropertyChangedEventArgs("Thickness");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs Title = new global::System.ComponentModel.PropertyChangedEventArgs("Title");
    /// <summary>
    /// Inside this class the simple name Type means this field, not System.Type. The global::
    /// prefix on every initializer anchors type lookup at the root namespace, so field names such
    /// as Type, Color or Value cannot capture it.
    /// </summary>
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs Type = new global::System.ComponentModel.PropertyChangedEventArgs("Type");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs Unit = new global::System.ComponentModel.PropertyChangedEventArgs("Unit");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs UseCategoryIds = new global::System.ComponentModel.PropertyChangedEventArgs("UseCategoryIds");
    /// <summary>
    /// This field shares its name with the User model type used elsewhere. Callers write
    /// PropertyChangeArgs.User, so the two do not collide.
    /// </summary>
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs User = new global::System.ComponentModel.PropertyChangedEventArgs("User");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs UserId = new global::System.ComponentModel.PropertyChangedEventArgs("UserId");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs UserInterests = new global::System.ComponentModel.PropertyChangedEventArgs("UserInterests");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs UserInterestsCommaSeparated = new global::System.ComponentModel.PropertyChangedEventArgs("UserInterestsCommaSeparated");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs UserPreference = new global::System.ComponentModel.PropertyChangedEventArgs("UserPreference");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs UseTags = new global::System.ComponentModel.PropertyChangedEventArgs("UseTags");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs Value = new global::System.ComponentModel.PropertyChangedEventArgs("Value");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs VerifyNewPassword = new global::System.ComponentModel.PropertyChangedEventArgs("VerifyNewPassword");
    /// <summary>
    /// VotedDownByMe and VotedUpByMe are separate names. A change affecting both needs two raises.
    /// </summary>
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs VotedDownByMe = new global::System.ComponentModel.PropertyChangedEventArgs("VotedDownByMe");
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs VotedUpByMe = new global::System.ComponentModel.PropertyChangedEventArgs("VotedUpByMe");
    /// <summary>
    /// A new entry follows the same pattern: a static readonly field whose name equals its string,
    /// placed in alphabetical order. Being readonly, no field can be reassigned after the class is
    /// initialized.
    /// </summary>
    internal static readonly global::System.ComponentModel.PropertyChangedEventArgs Zip = new global::System.ComponentModel.PropertyChangedEventArgs("Zip");
}
