namespace JalneRo.Dtos
{
    /// <summary>
    /// Governs how visibly a push shows; the enum default is None.
    /// </summary>
    public enum NotificationType
    {
        /**
         * No notification when recieving the push. Good for persisting unrad counts.
         */
        None = 0,
        /// <summary>
        /// Silent notification, app does not appear in notification center.
        /// </summary>
        Silent = 1,
        /**
         * Full notification.
         */
        Full = 2
    }
}
