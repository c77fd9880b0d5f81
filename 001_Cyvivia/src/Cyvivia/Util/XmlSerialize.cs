using Cyvivia.Models;
using log4net;
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;

namespace Cyvivia.Util
{
    /// <summary>
    /// Errors is shared static state. Each call clears it and then fills it with the problems it
    /// meets, so it reflects only the most recent call.
    /// </summary>
    public static class XmlSerialize
    {
        #region Member Variables
        private static readonly ILog log = LogManager.GetLogger("velocity.console.xml.HostProfile");
        public static Queue<XmlError> Errors = new Queue<XmlError>();

        /// <summary>
        /// One recorded problem. ToString appends the full exception text after a blank line when
        /// an exception is present.
        /// </summary>
        public class XmlError
        {
            public Exception Exception;
            public string Name = "XmlError";
            public string Message = "";
            public XmlError() { Message = "An unknown error occured in XmlSerializer."; Exception = null; }
            public XmlError(Exception ex) { Message = ex.Message; Exception = ex; }
            public XmlError(string message, Exception ex = null) { Message = message; Exception = ex; }
            public override string ToString()
            {
                if (Exception != null)
                    return Message + "\n\n" + Exception.ToString();
                else
                    return Message;
            }
        }
        #endregion

        #region Methods
        #region Serialize and Deserialize
        /// <summary>
        /// Attempts to serialize the object to an xml file
        /// in the specified folder.
        /// </summary>
        public static void SerializeToFile(Object obj, string folder, string filename)
        {
            // Clearing first keeps errors from an earlier call out of this one.
            Errors.Clear();

            if (!Directory.Exists(folder))
                Directory.CreateDirectory(folder);

            string fullPath = Path.Combine(folder, filename);
            // Failures are logged and queued in Errors, not thrown, so callers must check Errors
            // to learn that the write failed. Passing false to StreamWriter overwrites an existing
            // file.
            try
            {
                using (StreamWriter writer = new StreamWriter(fullPath, false, Encoding.UTF8))
                {
                    XmlSerializer serializer = new XmlSerializer(obj.GetType());
                    serializer.Serialize(writer, obj);
                }
            }
            catch (Exception ex)
            {
                DumpException(ex);
            }
        }

        /// <summary>
        /// Unmarshals an xml object from the fullPath specified and returns 
        /// the newly instantiated object.
        /// </summary>
        /// <returns>A new object</returns>
        public static T DeserializeFromFile<T>(string fullPath) where T : class
        {
            // Gives null when the result is not a T. That includes the plain Object returned on
            // failure.
            return DeserializeFromFile(fullPath, typeof(T)) as T;
        }

        /// <summary>
        /// Unmarshals an xml object of type from the fullPath specified and returns
        /// the newly instantiated object.
        /// </summary>
        /// <returns>A new object</returns>
        public static object DeserializeFromFile(string fullPath, Type objectType)
        {
            // clears any errors
            Errors.Clear();
            // create a new object for returning to calling method
            object obj;

            // create a file reader
            using (StreamReader reader = new StreamReader(fullPath))
            {
                // create an xml serializer for the object's class type
                XmlSerializer serializer = new XmlSerializer(objectType);
                // setup error event handlers for xml serialization
                serializer.UnknownNode += new XmlNodeEventHandler(XmlSerializer_UnknownNode);
                serializer.UnknownElement += new XmlElementEventHandler(XmlSerializer_UnknownElement);
                serializer.UnknownAttribute += new XmlAttributeEventHandler(XmlSerializer_UnknownAttribute);
                // create an xmlreader so the serializer knows specifically what objects it's trying to deserialize
                using (XmlTextReader xmlreader = new XmlTextReader(reader))
                {
                    // With no resolver, external entities and DTDs are not fetched while reading.
                    xmlreader.XmlResolver = null;
                    try
                    {
                        // When the root element does not match the type, a plain Object is
                        // returned and nothing is added to Errors.
                        if (serializer.CanDeserialize(xmlreader))
                            obj = serializer.Deserialize(xmlreader);
                        else
                            obj = new Object();
                    }
                    catch (Exception ex)
                    {
                        DumpException(ex);
                        obj = new Object();
                    }
                }
            }
            return obj;
        }

        /// <summary>
        /// Unmarshals an xml string of specified type and returns
        /// the newly instantiated object.
        /// </summary>
        /// <returns>A new object</returns>
        public static T DeserializeFromResource<T>(string resource) where T : class
        {
            return DeserializeFromResource(resource, typeof(T)) as T;
        }

        /// <summary>
        /// Unmarshals an xml string from the of type specified and returns
        /// the newly instantiated object.
        /// </summary>
        /// <returns>A new object</returns>
        public static object DeserializeFromResource(string resource, Type objectType)
        {
            // clears any errors
            Errors.Clear();
            // create a new object for returning to calling method
            object obj;

            // create a string reader
            using (StringReader reader = new StringReader(resource))
            {
                // create an xml serializer for the object's class type
                XmlSerializer serializer = new XmlSerializer(objectType);
                // setup error event handlers for xml serialization
                serializer.UnknownNode += new XmlNodeEventHandler(XmlSerializer_UnknownNode);
                serializer.UnknownElement += new XmlElementEventHandler(XmlSerializer_UnknownElement);
                serializer.UnknownAttribute += new XmlAttributeEventHandler(XmlSerializer_UnknownAttribute);
                // create an xmlreader so the serializer knows specifically what objects it's trying to deserialize
                using (XmlTextReader xmlreader = new XmlTextReader(reader))
                {
                    xmlreader.XmlResolver = null;
                    // Unlike DeserializeFromFile, exceptions thrown by Deserialize are not caught
                    // here and reach the caller.
                    if (serializer.CanDeserialize(xmlreader))
                        obj = serializer.Deserialize(xmlreader);
                    else
                        obj = new Object();
                }
            }
            return obj;
        }
        #endregion

        #region XmlSerializer Event Handlers
        /// <summary>
        /// Unknown content is logged as a warning and queued, but it is skipped and does not stop
        /// deserialization.
        /// </summary>
        private static void XmlSerializer_UnknownAttribute(object sender, XmlAttributeEventArgs e)
        {
            string message = string.Format("XmlSerializer.Deserialize - Unknown Attribute: {0}\n" +
                "Expected: {1}\n" +
                "Line Number: {2}, Line Position: {3}.", e.Attr, e.ExpectedAttributes, e.LineNumber, e.LinePosition);
            log.Warn(message);
            Errors.Enqueue(new XmlError(message));
        }

        private static void XmlSerializer_UnknownElement(object sender, XmlElementEventArgs e)
        {
            string message = string.Format("XmlSerializer.Deserialize - Unknown Element: {0}\n" +
                "Expected: {1}\n" +
                "Line Number: {2}, Line Position: {3}.", e.Element.Name, e.ExpectedElements, e.LineNumber, e.LinePosition);
            log.Warn(message);
            Errors.Enqueue(new XmlError(message));
        }

        private static void XmlSerializer_UnknownNode(object sender, XmlNodeEventArgs e)
        {
            string message = string.Format("XmlSerializer.Deserialize - Unknown Node: {0}\n\n" +
                "Line Number: {1}, Line Position: {2}.", e.Text, e.LineNumber, e.LinePosition);

            log.Warn(message);
            Errors.Enqueue(new XmlError(message));
        }
        #endregion

        #region Error Dumpers
        /// <summary>
        /// Only the outermost exception is queued. It is logged together with its first inner
        /// exception; deeper inner exceptions are not logged.
        /// </summary>
        public static void DumpException(Exception ex)
        {
            // Queue the top-level exception
            Errors.Enqueue(new XmlError(ex));

            log.Error("--------- Outer Exception Data ---------");
            WriteExceptionInfo(ex);

            ex = ex.InnerException;
            if (ex != null)
            {
                log.Error("--------- Inner Exception Data ---------");
                WriteExceptionInfo(ex);
                ex = ex.InnerException;
            }
        }

        public static void WriteExceptionInfo(Exception ex)
        {
            log.Error("Message: " + ex.Message);
            log.Error("Exception Type: " + ex.GetType().FullName);
            log.Error("Source: " + ex.Source);
            log.Error("StrackTrace: " + ex.StackTrace);
            log.Error(string.Format("TargetSite: {0}", ex.TargetSite));
        }
        #endregion
        #endregion
    }
}
