/*
 * Compile-time constants naming the product, its registry paths, database, service and realm.
 * Because they are const, referencing assemblies bake the values in and need rebuilding after a
 * change.
 */
namespace OEM {
	public static class OemInfo {
		public const string ProductBaseName = "Intellect";



		public const string UninstallRegProductKey = ProductBaseName;
		public const string SQLDataBaseName = ProductBaseName;

		public const string CompanyName = "DRAREREX";
		/// <summary>
		/// The verbatim literal keeps the backslash, which separates registry key path segments.
		/// </summary>
		public const string SOFTWARE_DRAREREX = @"SOFTWARE\" + OemInfo.CompanyName;
		public const string SOFTWARE_DRAREREX_INTELLECT = SOFTWARE_DRAREREX + @"\" + OemInfo.ProductBaseName;

		public const string DefaultSQLDatabasePassword = "<DEFAULT_SQL_DATABASE_PASSWORD>";

		public const string VmsServiceName = OemInfo.ProductBaseName + "RunSrv";
		public const string ElasticsearchServiceName = "intellect-title-indexer";

		public const string IIDKSupportProductName_INTL = ProductBaseName;
		public const string IIDKSupportProductName_NEXT = ProductBaseName + " Х";

		public const string OemRealm = "intellect";
	}
}
