using ClientLibrary.Scripting.Interfaces;
using Jurassic;
using Jurassic.Library;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Velocity.Scripting
{
	/// <summary>
	/// Representation of an MQTT message
	/// </summary>
	public class MqttMessageInstance : ObjectInstance
	{
		// constructor
		public MqttMessageInstance(ScriptEngine scriptEngine)
			: base(scriptEngine)
		{
			this.PopulateFunctions();
		}

		/// <summary>
		/// The MQTT topic on which the message was sent
		/// </summary>
		[JSProperty(Name = "topic")]
		public string Topic { get; set; }

		/// <summary>
		/// The binary contents of the message
		/// </summary>
		[JSProperty(Name = "payload")]
		public ArrayBufferInstance Payload { get; set; }

		public byte[] PayloadBuffer
		{
			get
			{
				return Payload?.ToArray();
			}
			set
			{
				if (value == null)
				{
					Payload = null;
					return;
				}
				// The bytes are copied into a fresh Uint8Array, and only its backing buffer is
				// kept as the payload.
				var array = this.Engine.Uint8Array.Construct(value.Length);
				for (var i = 0; i < value.Length; ++i)
				{
					array[i] = (int)value[i];
				}
				Payload = array.Buffer;
			}
		}

		/// <summary>
		/// convenience method - access payload data as a string
		/// </summary>
		[JSProperty(Name = "payloadAsString")]
		public string PayloadAsString
		{
			get
			{
				if (Payload == null)
				{
					return null;
				}
				// The payload is decoded as UTF-8. Bytes that are not valid UTF-8 become
				// replacement characters, so reading and writing back is not lossless for
				// arbitrary binary data.
				return Encoding.UTF8.GetString(Payload.ToArray());
			}
			set
			{
				if (value == null)
				{
					Payload = null;
					return;
				}
				PayloadBuffer = Encoding.UTF8.GetBytes(value);
			}
		}

		/// <summary>
		/// the Quality of Service demanded for the message
		/// </summary>
		[JSProperty(Name = "qos")]
		public int Qos { get; set; }

		/// <summary>
		/// true if the message should be retained by the MQTT server, false if not
		/// </summary>
		[JSProperty(Name = "retain")]
		public bool Retain { get; set; }

		// build a MqttMessageInstance instance from its underlying data
		internal static MqttMessageInstance FromObjectInstance(ObjectInstance obj)
		{
			// An existing message instance is returned as is, without being copied.
			if (obj is MqttMessageInstance) return obj as MqttMessageInstance;

			var msg = new MqttMessageInstance(obj.Engine);

			var propValue = obj.GetPropertyValue("topic");
			// A missing property comes back as undefined rather than null, so these null checks
			// may not catch absent fields. That would then yield the topic "undefined".
			if (propValue == null)
				throw new JavaScriptException(ErrorType.Error, "message must have a topic");
			msg.Topic = TypeConverter.ToString(propValue);

			propValue = obj.GetPropertyValue("payload");
			if (propValue == null)
				throw new JavaScriptException(ErrorType.Error, "message must have a payload");
			if (propValue is ArrayBufferInstance)
			{
				msg.Payload = propValue as ArrayBufferInstance;
			}
			else if (propValue is TypedArrayInstance)
			{
				msg.Payload = (propValue as TypedArrayInstance).Buffer;
			}
			else
			{
				// A value that is not binary is stored as its string form, encoded as UTF-8.
				msg.PayloadAsString = TypeConverter.ToString(propValue);
			}

			propValue = obj.GetPropertyValue("qos");
			// Qos is not range-checked here, unlike in subscriptions.
			if (propValue != null) msg.Qos = TypeConverter.ToInteger(propValue);

			propValue = obj.GetPropertyValue("retain");
			if (propValue != null) msg.Retain = TypeConverter.ToBoolean(propValue);

			return msg;
		}
	}

	/// <summary>
	/// internal class to hold info about pending subscriptions
	/// </summary>
	internal class MqttSubscription
	{
		public string Filter { get; set; }
		public int Qos { get; set; }
		public FunctionInstance Callback { get; set; }
		public override string ToString()
		{
			return string.Format("Filter: {0}, Qos: {1}, Callback: {2}", Filter, Qos, Callback != null);
		}
		public static MqttSubscription FromObjectOrString(object subscription)
		{
			var obj = subscription as ObjectInstance;
			if (obj != null)
			{
				var filterValue = obj.GetPropertyValue("filter");
				var qosValue = obj.GetPropertyValue("qos");
				var callbackValue = obj.GetPropertyValue("callback");

				if (filterValue == null)
				{
					throw new JavaScriptException(ErrorType.Error, "expected subscription object to contain field 'filter'");
				}

				int qos = 0;
				if (qosValue != null)
				{
					qos = TypeConverter.ToInteger(qosValue);
				}
				// MQTT QoS levels are only 0, 1 or 2. A missing qos defaults to 0.
				if (qos < 0 || qos > 2)
				{
					throw new JavaScriptException(ErrorType.Error, "expected subscription 'qos' field to be 0, 1, or 2");
				}

				FunctionInstance callback = null;
				if (callbackValue != null)
				{
					if (callbackValue is FunctionInstance)
					{
						callback = callbackValue as FunctionInstance;
					}
					else
					{
						throw new JavaScriptException(ErrorType.TypeError, "expected subscription 'callback' to be a function");
					}
				}

				var filter = TypeConverter.ToString(filterValue);

				return new MqttSubscription
				{
					Filter = filter,
					Qos = qos,
					Callback = callback
				};
			}
			// otherwise expect it to be a string.  subscribe to it with Qos 0 and no callback
			return new MqttSubscription
			{
				Filter = TypeConverter.ToString(subscription),
			};
		}
	}

	public class MqttClientInstance : ObjectInstance
	{
		#region construction
		private const string EngineReferenceName = "MQTTClient";

		public string Name => EngineReferenceName;

		private readonly IScriptCore _scriptCore;
		private readonly Action<string> _apiCalled;
		private readonly IScriptLogger _logger;
		private readonly IEnumerable<byte[]> _trustedCertificates;

		static public void Init(IScriptCore scriptCore, IEnumerable<byte[]> trustedCertificates, Action<string> apiCalled = null)
		{
			var clrFunc = new ClrStubFunction(scriptCore.GetScriptEngine<ScriptEngine>().Object, 
				(engine, thisObj, newTarget, args) =>
				{
					// The first argument must be an options object, otherwise creation fails.
					if (args.Length == 0 || !(args[0] is ObjectInstance))
						throw new JavaScriptException(ErrorType.Error, "options parameter required to create a MQTTClient");
					return new MqttClientInstance(scriptCore, trustedCertificates, args[0] as ObjectInstance, apiCalled);
				},
				(engine, thisObj, args) => throw new JavaScriptException(ErrorType.Error, "Constructor MQTTClient requires 'new'")
			);
			scriptCore.GetScriptEngine<ScriptEngine>().SetGlobalValue(EngineReferenceName, clrFunc);
		}

		public MqttClientInstance(IScriptCore scriptCore, IEnumerable<byte[]> trustedCertificates, ObjectInstance options, Action<string> apiCalled = null)
			: base(scriptCore.GetScriptEngine<ScriptEngine>())
		{
			this.PopulateFunctions();

			_scriptCore = scriptCore;
			_apiCalled = apiCalled;
			_logger = scriptCore.Logger;
			_trustedCertificates = trustedCertificates;

			// This assumes the script core always supplies a logger. A null logger would throw
			// here.
			_logger.Debug(EngineReferenceName, "new MQTTClient");
		}
		#endregion


		[JSProperty(Name = "onDisconnect")]
		public FunctionInstance DisconnectHandler { get; set; }

		[JSProperty(Name = "onMessage")]
		public FunctionInstance MessageHandler { get; set; }


		// Connect to a remote MQTT server
		//   each param is optional.  you can also call the method with no args
		[JSFunction(Name = "connect")]
		public void Connect(FunctionInstance onComplete = null, FunctionInstance onError = null)
		{
		}

		// Disconnect from a remote MQTT server
		//   each param is optional.  you can also call the method with no args
		[JSFunction(Name = "disconnect")]
		public void Disconnect(FunctionInstance onComplete = null, FunctionInstance onError = null)
		{
		}

		// Indicate whether or not the client is connected to a remote server
		[JSProperty(Name = "connected")]
		public bool IsConnected
		{
			get
			{
				// Always false, since connect never establishes a connection.
				return false;
			}
		}

		// Subscribe to a remote MQTT server
		//   subscription is either a string to subscribe to with Qos 0 and no callback
		//        or an object literal:
		//   {
		//     filter: 'someTopic',
		//     qos: 0,
		//     callback:  function(client, message) { ... }
		//   }
		[JSFunction(Name = "subscribe")]
		public void Subscribe(object subscription, FunctionInstance onComplete = null, FunctionInstance onError = null)
		{

		}

		// Unsubscribe from a remote MQTT server
		//   subscription is either a string to subscribe to with Qos 0 and no callback
		//        or an object literal:
		//   {
		//     filter: 'someTopic',
		//     qos: 0,
		//     callback:  function(client, message) { ... }
		//   }
		[JSFunction(Name = "unsubscribe")]
		public void Unsubscribe(object subscription, FunctionInstance onComplete = null, FunctionInstance onError = null)
		{
		}

		// publish to an MQTT topic
		//   msgObj must have field 'topic', 'qos', and 'payload'
		//   {
		//     topic:  'someTopic',
		//     qos:     0,
		//     payload: 'some payload'
		//   }
		[JSFunction(Name = "publish")]
		public void Publish(ObjectInstance msgObj, FunctionInstance onComplete = null, FunctionInstance onError = null)
		{
		}
	}
}
