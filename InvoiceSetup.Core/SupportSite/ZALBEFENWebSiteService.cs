/*
 * Builds a redirect URL from a fixed base address and a query of redirect type, model name and
 * alias, then opens it with Process.Start. Exceptions from Process.Start are not caught here.
 */
using System;
using System.Security.Cryptography;
using System.Diagnostics;

namespace InvoiceSetup.Core.SupportSite
{
	public class ZALBEFENWebSiteService
	{
		internal string modelName = null;

		public ZALBEFENWebSiteService(string modelName) => this.modelName = modelName;

		public bool Open()
		{
			var url = CreateUrl(modelName);
			// CreateUrl returns null only when formatting or escaping throws.
			if (string.IsNullOrEmpty(url)) return false;

			Process.Start(url);

			return true;
		}

		static readonly string URL_FORMAT = "http://update.vendor.example/device/redirect.aspx?{0}";
		/// <summary>
		/// Filled in the order REDIRECT_TYPE, modelName, ALIAS.
		/// </summary>
		static readonly string PARAMETER_FORMAT = "redirecttype={0}&device={1}&alias={2}";
		static readonly string ALIAS = "c6d4";
		static readonly string REDIRECT_TYPE = "6";

		internal static string CreateUrl(string modelName)
		{
			try
			{
				var param = string.Format(PARAMETER_FORMAT, REDIRECT_TYPE, modelName, ALIAS);
				// The whole query is escaped at once, so the & and = separators stay while spaces
				// become %20; for example, model "AB 12" gives device=AB%2012. A null model name
				// gives an empty device value.
				var url = string.Format(URL_FORMAT, Uri.EscapeUriString(param));

				return url;
			}
			catch { }

			return null;
		}       
	}
}
