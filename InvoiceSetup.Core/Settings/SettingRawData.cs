/*
 * A data contract that mirrors the JSON settings file and is read and written with
 * DataContractJsonSerializer as UTF-8 text. Nested classes hold the standard driver list (driver
 * and device names) and the invoice driver list, which has locale keys, a package path, a driver
 * name, and paper and queue-name settings. SettingData turns the invoice list into filtered,
 * path-resolved entries.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Text;

namespace InvoiceSetup.Core.Settings
{
	[DataContract]
	public class SettingRawData
	{
		[DataMember]
		public string SupportWebsiteURL { get; set; }
		[DataMember]
		public StandardDriversSettingRawData StandardDriversData { get; set; } = new StandardDriversSettingRawData();
		[DataMember]
		public InvoiceDriversSettingRawData InvoiceDriversData { get; set; } = new InvoiceDriversSettingRawData();

		public SettingRawData()
		{
		}


		public void Serialize(string filePath)
		{
			// Overwrites any existing file rather than appending.
			using (var writer = new StreamWriter(filePath, false, Encoding.UTF8))
			{
				var jsonStr = SerializeToJson(this);
				writer.Write(jsonStr);
			}
		}

		public static SettingRawData Deserialize(string filePath)
		{
			// The whole file is read before parsing. I/O and serialization exceptions reach the
			// caller, which SettingManager turns into a failed result.
			using (var reader = new StreamReader(filePath, Encoding.UTF8))
			{
				return DeserializeFromJson<SettingRawData>( reader.ReadToEnd());
			}
		}

		static string SerializeToJson<T>(T obj)
		{
			using (var stream = new MemoryStream())
			{
				var serializer = new DataContractJsonSerializer(typeof(T));
				serializer.WriteObject(stream, obj);
				var bytes = stream.ToArray();

				// The serializer writes UTF-8 bytes into the stream, and they are decoded back to
				// a string here.
				return Encoding.UTF8.GetString(bytes, 0, bytes.Length);
			}
		}

		static T DeserializeFromJson<T>(string jsonStr) where T: class
		{
			using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(jsonStr)))
			{
				var serializer = new DataContractJsonSerializer(typeof(T));
				var obj = serializer.ReadObject(stream);

				return obj as T;
			}
		}

		public class StandardDriversSettingRawData
		{
			[DataMember]
			public List<StandardDriverSettingRawData> StandardDriverDataList { get; set; } = new List<StandardDriverSettingRawData>();

			public StandardDriversSettingRawData()
			{
			}


			public class StandardDriverSettingRawData
			{
				[DataMember]
				public string DriverName { get; set; }
				[DataMember]
				public string DeviceName { get; set; }

				public StandardDriverSettingRawData()
				{
				}
			}
		}

		public class InvoiceDriversSettingRawData
		{
			[DataMember]
			public List<InvoiceDriverSettingRawData> InvoiceDriverDataList { get; set; } = new List<InvoiceDriverSettingRawData>();

			public InvoiceDriversSettingRawData()
			{
			}


			public class InvoiceDriverSettingRawData
			{
				[DataMember]
				public string LCID { get; set; }
				[DataMember]
				public string PrimaryLCID { get; set; }
				[DataMember]
				public string DriverPackagePath { get; set; }
				[DataMember]
				public string DriverName { get; set; }
				[DataMember]
				public string PaperSizeName { get; set; }
				[DataMember]
				public string QueueNameFormat { get; set; }
				[DataMember]
				public string PaperImagePath { get; set; }
				[DataMember]
				public string PaperThumbnailPath { get; set; }


				public InvoiceDriverSettingRawData()
				{
				}
			}
		}
	}
}
