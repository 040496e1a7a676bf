/*
 * Loads ten atlases, atlas_2048_1 through atlas_2048_10, through Futile's atlas manager.
 */
using UnityEngine;
using Valsaza.Lib;

namespace Valsaza.Config
{
	public class ImageConfig: IConfig
	{
		public void LoadConfig()
		{
			string _base = "Atlases/atlas_2048_";

			for(int i = 1; i < 11; i++)
			{
				Futile.atlasManager.LoadAtlas(_base + i);
			}
		}
	}
}
