namespace JalmeMex.run.Utils
{
	/// <summary>Door command state kept in DeviceState.Status.</summary>
	internal enum ApStatus { locked, unlocked, activated, provideAccess }

	/// <summary>Pass direction of a socket event (field 11: 0, 1, 2).</summary>
	internal enum Direction { No, In, Out }
}
