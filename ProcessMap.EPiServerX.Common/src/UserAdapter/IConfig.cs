/*
 * Contract for a host adapter that supplies site URLs and ids, translations with fallback, SMTP
 * setup, version and style path, and listener notification.
 */
using System;

namespace ProcessMap.EPiServerX.Common.UserAdapter {
	public interface IConfig {
		String RootDir();
		Int32 StartPageId();
		String HostUrl();
		String AbsoluteEditUrl();
		String EditUrl();
		void InitSmtpServer();
		String Translate(String key, String fallback);
		String Translate(String key, String fallback, String language);
		String EPiVersion();
		String EPiStylePath();
		void NotifyListeners(Int32 type, Int32 id);
	}
}
