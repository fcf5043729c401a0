/*
 * Lays out the tile grid with a shuffle button below; the gap's row and column are the only puzzle
 * state, and taps and shuffling both go through Move, which swaps a tile beside the gap with the
 * gap.
 */
using SleepyBaby.Resx;
using System;
using Xamarin.Forms;

namespace SleepyBaby.AppPages.Xuzzle
{
    /// <summary>
    /// 4 x 4 sliding-tile puzzle: 15 numbered tiles and one gap. A tile beside the gap slides into
    /// it; Randomize shuffles by legal moves only, so the puzzle stays solvable.
    /// </summary>
    public class XuzzlePage : ContentPage
    {
        const int Size = 4;
        readonly Grid grid = new Grid { RowSpacing = 2, ColumnSpacing = 2 };
        readonly Random random = new Random();
        int gapRow = Size - 1, gapCol = Size - 1;

        public XuzzlePage()
        {
            for (int i = 0; i < Size * Size - 1; i++)
            {
                var tile = new Button { Text = (i + 1).ToString() };
                tile.SetDynamicResource(StyleProperty, "ButtonStyle");
                tile.Clicked += (s, e) => Move((Button)s);
                // Tile i sits at column i % 4, row i / 4: i = 5, text 6, goes to row 1, column 1.
                grid.Children.Add(tile, i % Size, i / Size);
            }

            var btnRandomize = new Button { Text = AppResources._btnRandomize };
            btnRandomize.SetDynamicResource(StyleProperty, "ButtonStyle");
            btnRandomize.Clicked += (s, e) => Randomize();

            Content = new StackLayout { Padding = 20, Children = { grid, btnRandomize } };
        }

        bool Move(Button tile)
        {
            int row = Grid.GetRow(tile), col = Grid.GetColumn(tile);
            // Distance 1 means an edge neighbour; a diagonal tile has distance 2 and stays put.
            if (Math.Abs(row - gapRow) + Math.Abs(col - gapCol) != 1)
                return false;

            Grid.SetRow(tile, gapRow);
            Grid.SetColumn(tile, gapCol);
            gapRow = row;
            gapCol = col;
            return true;
        }

        void Randomize()
        {
            for (int moves = 0; moves < 100;)
            {
                foreach (View tile in grid.Children)
                {
                    // Each tile tries with chance 1 in 4 per pass and only slides that succeed
                    // count, so passes repeat until 100 moves are made.
                    if (random.Next(4) == 0 && Move((Button)tile))
                        moves++;
                }
            }
        }
    }
}
