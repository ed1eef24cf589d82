/*
 * Loads the bundle metadata XML next to the executing assembly into plain objects. The
 * InstallerMetaData constructor reads the file and parses the WixBundleProperties element into an
 * InstallerBundle. Each WixPackageProperties element becomes an InstallerPackage keyed by its
 * Package id. FindPackage and FindPackageName then look packages up by that id. If the file is
 * absent, Data stays null and lookups return null or the id itself. A missing required element or
 * attribute throws during construction.
 */
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GarraTo.Setup.Client.BootstrapperExtension.Wix
{
	internal class Hresult
	{
		/// <summary>
		/// A status is a success when it is zero or positive, and a failure when negative.
		/// </summary>
		public static bool Succeeded(int status)
		{
			return status >= 0;
		}
	}

	/// <summary>
	/// Filled by ParseBundleFromXml. A field whose attribute is absent keeps its default value
	/// (false or null).
	/// </summary>
	public class InstallerBundle
	{
		public bool PerMachine;

		public string Name;

		public string LogVariable;

		public Dictionary<string, InstallerPackage> Packages;
	}

	public class InstallerMetaData
	{
		public const string DEFAULTFILENAME = @"BootstrapperApplicationData.xml";
		/// <summary>
		/// Bound to the prefix p so the XPath queries can match elements in this namespace.
		/// </summary>
		public const string XMLNAMESPACE = @"http://schemas.microsoft.com/wix/2010/BootstrapperApplicationData";

		private static System.IO.FileInfo _defaultFile;
		public static System.IO.FileInfo DefaultFile
		{
			get
			{
				// The path is computed once and cached as the assembly's directory combined with
				// DEFAULTFILENAME.
				if (_defaultFile == null)
				{
					var assembly = System.Reflection.Assembly.GetExecutingAssembly();
					var path = new System.IO.FileInfo(assembly.Location).Directory.FullName;

					_defaultFile = new System.IO.FileInfo(System.IO.Path.Combine(path, DEFAULTFILENAME));
				}

				return _defaultFile;
			}
		}

		private InstallerBundle _data;
		public InstallerBundle Data { get { return _data; } }

		public InstallerMetaData()
			: this(DefaultFile)
		{
		}

		public InstallerMetaData(System.IO.FileInfo applicationDataFile)
		{
			// When the file does not exist, _data stays null, which FindPackage checks before
			// searching.
			if (applicationDataFile.Exists)
			{
				using (var appDataStream = applicationDataFile.OpenRead())
				{
					_data = ParseBundleFromStream(appDataStream);
				}
			}
		}

		private InstallerBundle ParseBundleFromStream(System.IO.Stream stream)
		{
			var xmlDocument = new System.Xml.XPath.XPathDocument(stream);
			var root = xmlDocument.CreateNavigator();
			return ParseBundleFromXml(root);
		}

		private InstallerBundle ParseBundleFromXml(System.Xml.XPath.XPathNavigator root)
		{
			var bundle = new InstallerBundle();

			// XPath names without a prefix only match elements in no namespace, so p must be bound
			// before selecting.
			var namespaceManager = new System.Xml.XmlNamespaceManager(root.NameTable);

			namespaceManager.AddNamespace("p", XMLNAMESPACE);

			// get the bundle info
			var bundleNode = root.SelectSingleNode("/p:BootstrapperApplicationData/p:WixBundleProperties", namespaceManager);

			// The bundle element is mandatory, while its three attributes are optional.
			if (bundleNode == null)
			{
				throw new System.Exception("Failed to select bundle information");
			}

			// per machine
			var attribute = GetYesNoAttribute(bundleNode, "PerMachine");
			if (attribute.HasValue)
			{
				bundle.PerMachine = attribute.Value;
			}

			var nameAttehibute = GetAttribute(bundleNode, "DisplayName");
			if (nameAttehibute != null)
			{
				bundle.Name = nameAttehibute;
			}

			var logVariableAttehibute = GetAttribute(bundleNode, "LogPathVariable");
			if (logVariableAttehibute != null)
			{
				bundle.LogVariable = logVariableAttehibute;
			}

			var packages = ParsePackagesFromXml(root);
			bundle.Packages = packages;

			return bundle;
		}

		private Dictionary<string, InstallerPackage> ParsePackagesFromXml(System.Xml.XPath.XPathNavigator root)
		{
			var packages = new Dictionary<string, InstallerPackage>();

			// This repeats the namespace binding because this method builds its own manager from
			// the root.
			var namespaceManager = new System.Xml.XmlNamespaceManager(root.NameTable);

			namespaceManager.AddNamespace("p", XMLNAMESPACE);

			foreach (System.Xml.XPath.XPathNavigator node in root.Select("/p:BootstrapperApplicationData/p:WixPackageProperties", namespaceManager))
			{
				var package = new InstallerPackage();
				// Package is required because it becomes the dictionary key.
				var idAttribute = GetAttribute(node, "Package");

				if (idAttribute == null)
				{
					throw new System.Exception("Failed to get package identifier for package");
				}

				package.Id = idAttribute;

				var displayNameAttribute = GetAttribute(node, "DisplayName");
				if (displayNameAttribute != null)
				{
					package.DisplayName = displayNameAttribute;
				}

				var descriptionName = GetAttribute(node, "Description");
				if (descriptionName != null)
				{
					package.Description = descriptionName;
				}

				// A missing PackageType throws, while unrecognised text still yields EXE.
				var typeAttribute = GetPackageTypeAttribute(node, "PackageType");
				if (!typeAttribute.HasValue)
				{
					throw new System.Exception("Failed to get package type for package");
				}

				package.Type = typeAttribute.Value;

				// Permanent, Vital and DisplayInternalUI must each be present, or construction
				// throws.
				var permantAttribute = GetYesNoAttribute(node, "Permanent");
				if (!permantAttribute.HasValue)
				{
					throw new System.Exception("Failed to get permanent settings for package");
				}

				package.Permanent = permantAttribute.Value;

				var vitalAttribute = GetYesNoAttribute(node, "Vital");
				if (!vitalAttribute.HasValue)
				{
					throw new System.Exception("Failed to get vital setting for package");
				}

				package.Vital = vitalAttribute.Value;

				var displayInternalUIAttribute = GetYesNoAttribute(node, "DisplayInternalUI");
				if (!displayInternalUIAttribute.HasValue)
				{
					throw new System.Exception("Failed to get DisplayInternalUI setting for package");
				}

				package.DisplayInternalUI = displayInternalUIAttribute.Value;

				var productCodeAttribute = GetAttribute(node, "ProductCode");
				if (productCodeAttribute != null)
				{
					package.ProductCode = productCodeAttribute;
				}

				var upgradeCodeAttribute = GetAttribute(node, "UpgradeCode");
				if (upgradeCodeAttribute != null)
				{
					package.UpgradeCode = upgradeCodeAttribute;
				}

				var versionAttribute = GetAttribute(node, "Version");
				if (versionAttribute != null)
				{
					package.Version = versionAttribute;
				}

				// Dictionary.Add throws ArgumentException if two packages share the same Package
				// id.
				packages.Add(idAttribute, package);
			}

			return packages;
		}



		private string GetAttribute(System.Xml.XPath.XPathNavigator node, string attributeName)
		{
			// An absent attribute returns null, while a present but empty one returns an empty
			// string.
			var nav = node.SelectSingleNode("@" + attributeName);
			if (null == nav)
			{
				return null;
			}

			return nav.Value;
		}

		private bool? GetYesNoAttribute(System.Xml.XPath.XPathNavigator node, string attributeName)
		{
			var text = GetAttribute(node, attributeName);

			if (null == text)
			{
				return null;
			}

			// Only the exact, case-sensitive text "yes" is true, so "Yes" or "no" both give false.
			return text.Equals("yes", StringComparison.InvariantCulture);
		}

		private PackageTypes? GetPackageTypeAttribute(System.Xml.XPath.XPathNavigator node, string attributeName)
		{
			var text = GetAttribute(node, attributeName);

			if (null == text)
			{
				return null;
			}

			if (text.Equals("Exe", StringComparison.InvariantCulture))
			{
				return PackageTypes.EXE;
			}
			else if (text.Equals("Msi", StringComparison.InvariantCulture))
			{
				return PackageTypes.MSI;
			}
			else if (text.Equals("Msp", StringComparison.InvariantCulture))
			{
				return PackageTypes.MSP;
			}
			else if (text.Equals("Msu", StringComparison.InvariantCulture))
			{
				return PackageTypes.MSU;
			}

			// Text other than the four known names falls back to EXE, so null means only that the
			// attribute is missing.
			return PackageTypes.EXE;
		}

		public string FindPackageName(string packageId)
		{
			var package = FindPackage(packageId);

			// Falls back to the id when the package is unknown or its display name is empty.
			if ((package != null) && !String.IsNullOrEmpty(package.DisplayName))
			{
				return package.DisplayName;
			}

			return packageId;
		}

		public InstallerPackage FindPackage(string packageId)
		{
			if (Data != null)
			{
				InstallerPackage package = null;
				// Packages is always assigned whenever Data is set, so it is not null here.
				if (Data.Packages.TryGetValue(packageId, out package))
				{
					return package;
				}
			}

			return null;
		}
	}

	/// <summary>
	/// One entry per WixPackageProperties element. Type, Permanent, Vital and DisplayInternalUI
	/// always come from the XML, and the string fields other than Id may stay null.
	/// </summary>
	public class InstallerPackage
	{
		public string Id;

		public string DisplayName;

		public string Description;

		public PackageTypes Type;

		public bool Permanent;

		public bool Vital;

		public bool DisplayInternalUI;

		public string ProductCode;

		public string UpgradeCode;

		public string Version;
	}
}
