using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

namespace InvoiceSetup.ExtLib.Installer
{
	/// <summary>
	/// Thin wrapper over Windows Installer (msi.dll). Every call returns the Windows Installer
	/// error code, 0 on success.
	/// </summary>
	public static class WindowsInstaller
	{
		[Flags]
		public enum INSTALLUILEVEL
		{
			INSTALLUILEVEL_NONE = 2,
			INSTALLUILEVEL_BASIC = 3,
			INSTALLUILEVEL_HIDECANCEL = 0x20,
			INSTALLUILEVEL_PROGRESSONLY = 0x40,
		}

		public static int Install(string packagePath, string commandLine, INSTALLUILEVEL uiLevel)
		{
			var hWnd = IntPtr.Zero;
			NativeMethods.MsiSetInternalUI(uiLevel, ref hWnd);
			return (int)NativeMethods.MsiInstallProduct(packagePath, commandLine);
		}

		public static int Uninstall(string productCode, INSTALLUILEVEL uiLevel)
		{
			var hWnd = IntPtr.Zero;
			NativeMethods.MsiSetInternalUI(uiLevel, ref hWnd);
			return (int)NativeMethods.MsiConfigureProduct(productCode, NativeMethods.INSTALLLEVEL_DEFAULT, NativeMethods.INSTALLSTATE_ABSENT);
		}

		/// <summary>
		/// Reads a property of the package without installing it; null when it cannot be read.
		/// </summary>
		public static string GetPackageInfo(string packagePath, string propertyName)
		{
			IntPtr hProduct;
			if (NativeMethods.MsiOpenPackageEx(packagePath, NativeMethods.MSIOPENPACKAGEFLAGS_IGNOREMACHINESTATE, out hProduct) != NativeMethods.ERROR_SUCCESS) return null;

			try
			{
				uint length = 0;
				var buffer = new StringBuilder(1);
				var ret = NativeMethods.MsiGetProductProperty(hProduct, propertyName, buffer, ref length);
				if (ret == NativeMethods.ERROR_MORE_DATA)
				{
					// The length comes back without the terminating null.
					buffer = new StringBuilder((int)++length);
					ret = NativeMethods.MsiGetProductProperty(hProduct, propertyName, buffer, ref length);
				}

				return ret == NativeMethods.ERROR_SUCCESS ? buffer.ToString() : null;
			}
			finally
			{
				NativeMethods.MsiCloseHandle(hProduct);
			}
		}

		/// <summary>
		/// The product codes of the installed products that share the upgrade code, read from index
		/// 0 until ERROR_NO_MORE_ITEMS (or any other error).
		/// </summary>
		public static IEnumerable<string> EnumRelatedProducts(string upgradeCode)
		{
			var productCodes = new List<string>();
			var buffer = new StringBuilder(NativeMethods.GUID_LENGTH);
			for (uint index = 0; NativeMethods.MsiEnumRelatedProducts(upgradeCode, 0, index, buffer) == NativeMethods.ERROR_SUCCESS; ++index)
			{
				productCodes.Add(buffer.ToString());
			}

			return productCodes;
		}

		internal static class NativeMethods
		{
			public const uint ERROR_SUCCESS = 0;
			public const uint ERROR_MORE_DATA = 234;
			public const int INSTALLLEVEL_DEFAULT = 0;
			public const int INSTALLSTATE_ABSENT = 2;
			public const uint MSIOPENPACKAGEFLAGS_IGNOREMACHINESTATE = 1;
			// 38 characters of a braced GUID and the terminating null.
			public const int GUID_LENGTH = 39;

			[DllImport("msi.dll", CharSet = CharSet.Unicode)]
			public static extern INSTALLUILEVEL MsiSetInternalUI(INSTALLUILEVEL dwUILevel, ref IntPtr phWnd);

			[DllImport("msi.dll", CharSet = CharSet.Unicode)]
			public static extern uint MsiInstallProduct(string szPackagePath, string szCommandLine);

			[DllImport("msi.dll", CharSet = CharSet.Unicode)]
			public static extern uint MsiConfigureProduct(string szProduct, int iInstallLevel, int eInstallState);

			[DllImport("msi.dll", CharSet = CharSet.Unicode)]
			public static extern uint MsiOpenPackageEx(string szPackagePath, uint dwOptions, out IntPtr hProduct);

			[DllImport("msi.dll", CharSet = CharSet.Unicode)]
			public static extern uint MsiGetProductProperty(IntPtr hProduct, string szProperty, StringBuilder lpValueBuf, ref uint pcchValueBuf);

			[DllImport("msi.dll", CharSet = CharSet.Unicode)]
			public static extern uint MsiCloseHandle(IntPtr hAny);

			[DllImport("msi.dll", CharSet = CharSet.Unicode)]
			public static extern uint MsiEnumRelatedProducts(string lpUpgradeCode, uint dwReserved, uint iProductIndex, StringBuilder lpProductBuf);
		}
	}
}
