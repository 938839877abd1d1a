/*
 * Entry point that runs the update window with the command-line arguments.
 */
using System;
using System.Windows.Forms;

namespace ValroNix.NetAgent.LiveUpdate
{
	static class Program
	{
		[STAThread]
		static void Main(string[] args)
		{
			Application.Run(new frmLiveUpdate(args));
		}
	}
}
