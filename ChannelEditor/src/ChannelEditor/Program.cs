/*
 * Runs the main form's message loop on a single-threaded apartment thread until that form closes.
 */
using System;
using System.Windows.Forms;

namespace ChannelEditor
{
	static class Program
	{
		[STAThread]
		static void Main()
		{
			Application.Run(new Form1_main());
		}
	}
}
