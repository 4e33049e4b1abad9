/*
 * Contract for saving text to a named file and loading it back.
 */
using System;

namespace ObdeTec
{
	public interface ISaveAndLoad
	{
		void SaveText(String filename, String text);

		String LoadText(String filename);
	}
}
