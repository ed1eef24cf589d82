// Stands in for Aspose.Tasks (not available): the licence call. No licence can be verified here,
// so SetLicense always fails and the caller goes on without one.
using System;
using System.IO;

namespace Aspose.Tasks {
	public class License {
		public void SetLicense(string licenseName) {
			if (licenseName == null) throw new ArgumentNullException("licenseName");

			string path = Path.IsPathRooted(licenseName) ? licenseName : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, licenseName);
			if (!File.Exists(path) && !File.Exists(licenseName)) {
				throw new FileNotFoundException("Licence file not found.", licenseName);
			}
			throw new InvalidOperationException("The licence file cannot be verified.");
		}
	}
}
