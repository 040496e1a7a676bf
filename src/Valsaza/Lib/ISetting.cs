using System.Collections.Generic;

namespace Valsaza.Lib
{
	//a table of strings looked up by key
	public interface ISetting
	{
		Dictionary<string, string> GetSetting(string s);
	}
}
