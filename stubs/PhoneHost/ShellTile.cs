/*
 * STUB: a plain stand-in for the phone host's live tiles (Microsoft.Phone.Shell on Windows Phone),
 * compiled only into the phone library's build here. The application has one tile, which keeps
 * the data it was last updated with instead of drawing it.
 */
using System;
using System.Collections.Generic;

namespace Microsoft.Phone.Shell
{
    public abstract class ShellTileData
    {
    }

    public class StandardTileData : ShellTileData
    {
        public Uri BackgroundImage { get; set; }
    }

    public class ShellTile
    {
        private static readonly ShellTile applicationTile = new ShellTile();

        public static IEnumerable<ShellTile> ActiveTiles
        {
            get { return new[] { applicationTile }; }
        }

        /// <summary>The data of the last update.</summary>
        public ShellTileData Data { get; private set; }

        public void Update(ShellTileData data)
        {
            Data = data;
        }
    }
}
