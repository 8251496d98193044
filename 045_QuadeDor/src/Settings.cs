/*
 * Holds fixed startup settings: the debug form's port and icon, and the index-to-name tables of
 * extra user parameters that Program passes to SprParser.
 */
using System.Collections.Generic;
using System.Linq;
using ITV.Misc;

using System.Drawing;
using System.Resources;
using QuadeDor.run.Properties;
using ITV.AppSetting;

namespace QuadeDor
{
	/// <summary>
	/// UserExtParams keys are list positions, so "parent_id" is 1 and "level_id" is 4; inserting a
	/// name shifts every later key.
	/// </summary>
	internal static class Settings
	{
		internal const ushort PORT = 2392;
		internal static Icon AppIcon = Resources.TortaVikIcon;

		/// <summary>
		/// Общие пользовательские параметры объектов "Пользователь конфигурации"
		/// </summary>
		internal static readonly Dictionary<int, string> CommonExtParams = new Dictionary<int, string>
		{
			{ 0, "tortavik_token" },
			{ 1, "name" }
		};

		/// <summary>
		/// Списки пользовательских параметров объектов различных типов
		/// </summary>
		internal static readonly Dictionary<int, string> UserExtParams =
			new List<string>
			{
				"tortavik_token",
				"parent_id",
				"surname",
				"patronymic",
				"level_id",
				"post",
				"tabnum",
				"email",
				"pin",
				"tortavik_disalarm",
				"tortavik_security",
				"tortavik_vip"
			}
			.Select((v, i) => new { v, i })
			.ToDictionary(p => p.i, p => p.v);
	}
}
