// Stand-in for CefSharp (the embedded Chromium browser), which no registry serves: the interfaces
// through which a custom scheme answers the browser's requests.
using System;
using System.Collections.Specialized;
using System.IO;
using CefSharp.Callback;

namespace CefSharp
{
    public interface ISchemeHandlerFactory
    {
        /// <summary>
        /// Returns the handler for one request, or null to leave it unhandled.
        /// </summary>
        IResourceHandler Create(IBrowser browser, IFrame frame, string schemeName, IRequest request);
    }

    public interface IBrowser
    {
    }

    public interface IFrame
    {
        bool IsMain { get; }
    }

    public interface IRequest
    {
        string Url { get; }
    }

    public interface IResponse
    {
        NameValueCollection Headers { get; set; }
    }

    /// <summary>
    /// Lets a handler that answers later tell the browser to go on.
    /// </summary>
    public interface ICallback
    {
    }

    public interface IResourceHandler : IDisposable
    {
        /// <summary>
        /// Sets handleRequest to true when the request is answered at once; returning false cancels it.
        /// </summary>
        bool Open(IRequest request, out bool handleRequest, ICallback callback);

        /// <summary>
        /// The older form of Open; true goes on with the request.
        /// </summary>
        bool ProcessRequest(IRequest request, ICallback callback);

        /// <summary>
        /// Gives the response length (-1 when unknown) and a redirect URL, or null.
        /// </summary>
        void GetResponseHeaders(IResponse response, out long responseLength, out string redirectUrl);

        /// <summary>
        /// Writes up to dataOut.Length bytes into dataOut; false once nothing is left.
        /// </summary>
        bool Read(Stream dataOut, out int bytesRead, IResourceReadCallback callback);

        /// <summary>
        /// The older form of Read.
        /// </summary>
        bool ReadResponse(Stream dataOut, out int bytesRead, ICallback callback);

        bool Skip(long bytesToSkip, out long bytesSkipped, IResourceSkipCallback callback);

        void Cancel();
    }

    /// <summary>
    /// Answers a request with the bytes of a stream.
    /// </summary>
    public class ResourceHandler : IResourceHandler
    {
        private readonly bool _autoDisposeStream;

        private ResourceHandler(Stream stream, string mimeType, bool autoDisposeStream)
        {
            Stream = stream;
            MimeType = mimeType;
            _autoDisposeStream = autoDisposeStream;
        }

        public Stream Stream { get; }

        public string MimeType { get; }

        /// <summary>
        /// With autoDisposeStream the handler closes the stream when it is disposed.
        /// </summary>
        public static ResourceHandler FromStream(Stream stream, string mimeType, bool autoDisposeStream = false)
        {
            return new ResourceHandler(stream, mimeType, autoDisposeStream);
        }

        public bool Open(IRequest request, out bool handleRequest, ICallback callback)
        {
            handleRequest = true;
            return true;
        }

        public bool ProcessRequest(IRequest request, ICallback callback)
        {
            return true;
        }

        public void GetResponseHeaders(IResponse response, out long responseLength, out string redirectUrl)
        {
            responseLength = Stream.CanSeek ? Stream.Length - Stream.Position : -1;
            redirectUrl = null;
        }

        public bool Read(Stream dataOut, out int bytesRead, IResourceReadCallback callback)
        {
            bytesRead = CopyTo(dataOut);
            return bytesRead > 0;
        }

        public bool ReadResponse(Stream dataOut, out int bytesRead, ICallback callback)
        {
            bytesRead = CopyTo(dataOut);
            return bytesRead > 0;
        }

        public bool Skip(long bytesToSkip, out long bytesSkipped, IResourceSkipCallback callback)
        {
            var buffer = new byte[4096];
            bytesSkipped = 0;
            while (bytesSkipped < bytesToSkip)
            {
                int read = Stream.Read(buffer, 0, (int)Math.Min(buffer.Length, bytesToSkip - bytesSkipped));
                if (read == 0)
                {
                    break;
                }
                bytesSkipped += read;
            }
            return bytesSkipped > 0;
        }

        public void Cancel()
        {
        }

        public void Dispose()
        {
            if (_autoDisposeStream)
            {
                Stream.Dispose();
            }
        }

        private int CopyTo(Stream dataOut)
        {
            var buffer = new byte[dataOut.Length - dataOut.Position];
            int read = Stream.Read(buffer, 0, buffer.Length);
            dataOut.Write(buffer, 0, read);
            return read;
        }
    }
}

namespace CefSharp.Callback
{
    /// <summary>
    /// Lets a handler whose data comes later finish a Read.
    /// </summary>
    public interface IResourceReadCallback
    {
    }

    /// <summary>
    /// Lets a handler whose data comes later finish a Skip.
    /// </summary>
    public interface IResourceSkipCallback
    {
    }
}
