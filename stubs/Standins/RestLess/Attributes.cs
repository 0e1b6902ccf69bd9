// Stands in for RestLess (package): the request attributes the chat APIs put on their methods.
using System;

namespace RestLess
{
    [AttributeUsage(AttributeTargets.Method)]
    public abstract class HttpMethodAttribute : Attribute
    {
        protected HttpMethodAttribute(string method, string template)
        {
            Method = method;
            Template = template;
        }

        public string Method { get; }

        /// <summary>
        /// An RFC 6570 URI template, filled from the method's parameters by name.
        /// </summary>
        public string Template { get; }
    }

    public class GetAttribute : HttpMethodAttribute
    {
        public GetAttribute(string template) : base("GET", template) { }
    }

    public class PostAttribute : HttpMethodAttribute
    {
        public PostAttribute(string template) : base("POST", template) { }
    }

    public class DeleteAttribute : HttpMethodAttribute
    {
        public DeleteAttribute(string template) : base("DELETE", template) { }
    }

    /// <summary>
    /// The parameter is sent as the request body.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public class ContentAttribute : Attribute
    {
    }
}
