// Part of the phone stand-in: the platform services MainActivity registers for the shared app (what the Android head supplies).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using SkiaSharp;
using SolsaNo.Helpers;
using SolsaNo.Models;
using SolsaNo.Services;
using SolsaNo.Services.Interfaces;
using WelraLia.Core.Services.Interfaces;

namespace SolsaNo.Phone
{
    /// <summary>
    /// Sends each request for a *.solsano.example address to the server stand-in, path and query kept.
    /// </summary>
    public class RoutingHandler : HttpClientHandler
    {
        readonly Uri server;

        /// <summary>
        /// Requests on their way to a server: the phone settles only once their answers are back.
        /// </summary>
        public static int InFlight;

        public RoutingHandler(Uri server) => this.server = server;

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            if (request.RequestUri.Host.EndsWith(".solsano.example", StringComparison.OrdinalIgnoreCase))
                request.RequestUri = new Uri(server, request.RequestUri.PathAndQuery);
            Interlocked.Increment(ref InFlight);
            try
            {
                return await base.SendAsync(request, cancellationToken);
            }
            finally
            {
                Interlocked.Decrement(ref InFlight);
            }
        }
    }

    public class NativeClientHandler : INativeClientHandler
    {
        readonly Uri server;

        public NativeClientHandler(Uri server) => this.server = server;

        public HttpClientHandler GetNativeClientHandler() => new RoutingHandler(server);
    }

    /// <summary>
    /// The push token this install got, kept in the phone's data folder.
    /// </summary>
    public class FcmTokenService : IFcmTokenService
    {
        public string GetToken()
        {
            var path = Path.Combine(Standins.DeviceStorage.DataPath, "push-token");
            if (!File.Exists(path))
            {
                Directory.CreateDirectory(Standins.DeviceStorage.DataPath);
                File.WriteAllText(path, Guid.NewGuid().ToString("N"));
            }
            return File.ReadAllText(path);
        }
    }

    public class DeviceInformationService : IDeviceInformationService
    {
        public Models.Device Device { get; } = new Models.Device
        {
            DeviceName = "Phone stand-in",
            Platform = Platform.Android,
            OS = "Android",
            Version = "13",
            Manufacturer = "Stand-in",
            Model = "Console",
        };
    }

    public class SystemInformationService : ISystemInformationService
    {
        public object GetDeviceInfo() => new Dictionary<string, string> { ["$os"] = "Android", ["$os_version"] = "13", ["$model"] = "Console" };

        public bool IsPushAllowed() => true;
    }

    /// <summary>
    /// Firebase Analytics is an outside service: its events go to the error stream only.
    /// </summary>
    public class FireAnalyticsService : IFireAnalyticsService
    {
        public void Identify(string userId, string firstName, string lastName, string email, DateTimeOffset? DateCreated, bool isMentor, string myMentorId) =>
            Console.Error.WriteLine($"[analytics] identify {userId}");

        public void SetScreen(string screenName, string screenClassName) => Console.Error.WriteLine($"[analytics] screen {screenName}");

        public void Track(string @event, object properties) => Console.Error.WriteLine($"[analytics] {@event}");
    }

    /// <summary>
    /// The phone's own address book: DATA/contacts.json when present; a contact's photo is its "PictureStream" (base64).
    /// </summary>
    public class LocalContactService : ILocalContactService
    {
        public IEnumerable<Contact> GetAllContacts()
        {
            var path = Path.Combine(Standins.DeviceStorage.DataPath, "contacts.json");
            if (!File.Exists(path))
                return new List<Contact>();
            return Newtonsoft.Json.Linq.JArray.Parse(File.ReadAllText(path)).Select(entry =>
            {
                var contact = entry.ToObject<Contact>();
                contact.PictureStream = (byte[])entry["PictureStream"];
                return contact;
            }).ToList();
        }
    }

    public class KeyboardService : IKeyboardService
    {
        public event KeyboardEventHandler OnKeyboardChanged;

        public void HideKeyboard() => Console.Error.WriteLine("[keyboard] hidden");
    }

    /// <summary>
    /// Scales the image so its longer side takes the requested size, as the Android head does, and returns JPEG at quality 92.
    /// </summary>
    public class MediaService : IMediaService
    {
        public byte[] ResizeImage(byte[] imageData, float width, float height)
        {
            using var original = SKBitmap.Decode(imageData);
            float finalWidth, finalHeight;
            if (original.Height > original.Width)
            {
                finalHeight = height;
                finalWidth = original.Width / (original.Height / height);
            }
            else
            {
                finalWidth = width;
                finalHeight = original.Height / (original.Width / width);
            }
            using var resized = original.Resize(new SKImageInfo((int)finalWidth, (int)finalHeight), SKFilterQuality.High);
            using var image = SKImage.FromBitmap(resized);
            return image.Encode(SKEncodedImageFormat.Jpeg, 92).ToArray();
        }
    }

    /// <summary>
    /// As on the Android head, the photo keeps its orientation.
    /// </summary>
    public class ImageEditorService : IImageEditorService
    {
        public Stream FixOrientation(Stream stream) => stream;
    }
}
