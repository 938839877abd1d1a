using System;

namespace ValroNix.NetAgent.LiveUpdate
{
	/// <summary>
	/// What is done with a downloaded file: EXCUTE, COPY or MOVE in updater.xml.
	/// </summary>
	public enum LiveUpdateProcess
	{
		Excutable,
		Copy,
		Move
	}
}
