namespace Valsaza.Lib
{
	//a loader that App.Start runs once to set up a part of the game
	public interface IConfig
	{
		void LoadConfig();
	}
}
