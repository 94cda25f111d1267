/*
 * Checks for a newer release by downloading an XML description of the latest version and comparing
 * it with the running application's product version. UpdateInfo starts the download and returns at
 * once. On completion the bytes are deserialized into UpdateInfoData and the version is compared.
 * Each language's changelog lines are joined into one string under "ja" or "en", and
 * OnUpdateInfoLoad is raised. UpdateInfoData is the XML-serializable shape, read from a file or
 * stream or written to a file.
 */
using System;
using System.IO;
using System.Xml;
using System.Net;
using System.Collections.Generic;

namespace Garveria.Common.UpdateChecker
{
	class UpdateInfo
	{
		public string LatestAppVersion { get; private set; }

		public bool IsLatest { get; private set; }

		public Dictionary<string, string> LatestChangelogMap { get; private set; }

		/// <summary>
		/// Starts with an empty handler so raising it needs no null check.
		/// </summary>
		public event EventHandler OnUpdateInfoLoad = (a, b) => { };

		public UpdateInfo()
		{
		}

		public void LoadUpdateInfoAsync(string versionInfoUrl)
		{
			// Reset before the download, so until a successful completion IsLatest reads true and
			// the map is empty.
			LatestChangelogMap = new Dictionary<string, string>();
			IsLatest = true;

			try
			{
				// Process-wide setting that allows TLS 1.0, 1.1 and 1.2 for later connections.
				ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
				WebClient wc = new WebClient();
				wc.DownloadDataCompleted += (s, e) =>
				{
					// The client is disposed here rather than in a using block because it must
					// live until the download finishes.
					wc.Dispose();
					// OnUpdateInfoLoad is raised only after a successful download of readable
					// information.
					if (e.Error == null)
					{
						try
						{
							using (var stream = new MemoryStream(e.Result))
							{
								var data = UpdateInfoData.Load(stream);
								this.LatestAppVersion = data.LatestAppVersion;
								// Versions compare by number, so "1.10.0" is newer than "1.9.0". A
								// version equal to or older than the running one counts as latest.
								this.IsLatest = (new Version(LatestAppVersion).CompareTo(new Version(System.Windows.Forms.Application.ProductVersion)) <= 0);

								// Keys start empty so += can append; lines ["a","b"] give
								// "a\r\nb\r\n".
								LatestChangelogMap["ja"] = string.Empty;
								LatestChangelogMap["en"] = string.Empty;
								foreach (var v in data.ChangelogJapanese)
								{
									LatestChangelogMap["ja"] += v + "\r\n";
								}
								foreach (var v in data.ChangelogEnglish)
								{
									LatestChangelogMap["en"] += v + "\r\n";
								}
							}
						}
						catch
						{
							// Malformed XML or version reads as up to date, as a failed download does.
							IsLatest = true;
							return;
						}
						OnUpdateInfoLoad(this, EventArgs.Empty);
					}
				};
				// Returns before the download ends; an invalid URL throws here and the catch
				// swallows it, so no event fires.
				wc.DownloadDataAsync(new Uri(versionInfoUrl));
			}
			catch
			{
			}
		}
	}

	public class UpdateInfoData
	{
		public UpdateInfoData()
		{
			// XmlSerializer builds through this constructor, so elements missing from the XML keep
			// these empty values.
			this.Version = string.Empty;
			this.LatestAppVersion = string.Empty;
			this.ChangelogJapanese = new List<string>();
			this.ChangelogEnglish = new List<string>();
		}

		public static UpdateInfoData Load(string path)
		{
			try
			{
				// FileShare.ReadWrite lets the file be read while another handle has it open for
				// writing.
				using (var file = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
					return Load(file);
			}
			catch (Exception)
			{
				throw;
			}
		}

		public static UpdateInfoData Load(Stream stream)
		{
			try
			{
				using (var reader = new StreamReader(stream))
				{
					var serializer = new System.Xml.Serialization.XmlSerializer(typeof(UpdateInfoData));
					// DTDs are refused and no resolver is set, so the reader fetches no external
					// resources.
					var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
					using (var xmlReader = XmlReader.Create(reader, settings))
					{
						return (UpdateInfoData)serializer.Deserialize(xmlReader);
					}
				}
			}
			catch (Exception)
			{
				throw;
			}
		}

		public void Save(string path)
		{
			try
			{
				var serializer = new System.Xml.Serialization.XmlSerializer(typeof(UpdateInfoData));
				using (var writer = new StreamWriter(path))
				{
					serializer.Serialize(writer, this);
				}
			}
			catch
			{
			}
		}

		public string Version { get; set; }

		public string LatestAppVersion { get; set; }

		public List<string> ChangelogJapanese { get; set; }

		public List<string> ChangelogEnglish { get; set; }
	}
}
