// Blocks puzzle (job 31): the blocks in the red block's row dragged down out of its way, the red one to the exit.
using System.Linq;
using UnityEngine;
using Veltafen;
using Xunit;

namespace Game.Tests
{
    public class BlocksTests
    {
        /// <summary>
        /// The body runs under Isolated.Run, with its own new data path.
        /// </summary>
        [Fact] public void DragTheRedBlockOutOfTheField() => Isolated.Run(typeof(BlocksTests), nameof(DragTheRedBlockOutOfTheFieldBody));

        static void DragTheRedBlockOutOfTheFieldBody()
        {
            Play.StartGame(Isolated.NewDataPath());
            Engine.Platform = RuntimePlatform.IPhonePlayer; // blocks are dragged by touch on the device

            BlocksGameManager.Create();
            Engine.Step();
            Block[] blocks = Object.FindObjectsOfType<Block>();
            Block red = blocks.Single(b => b.name.Contains("red"));
            // The row of the red block's first cell: every other block with a cell in that row is
            // moved off it.
            int row = red.GetIndices()[0].Row;
            foreach (Block b in blocks.Where(b => b != red && b.GetIndices().Any(i => i.Row == row)))
                Drag(b, new Vector3(0, -BlocksField.BLOCK_SIZE * 3, 0));
            // The offset from the red block's local x to the x of column 6 in its row; the last
            // assert expects column 6.
            Drag(red, new Vector3(BlocksField.GetSingleton(false).GetCellPos(row, 6).x - red.transform.localPosition.x, 0, 0));

            Assert.True(Engine.RunUntil(() => BlocksField.GetSingleton(false).IsWinned(), 2));
            Assert.Equal(6, red.GetIndices()[0].Column);
        }

        // a finger put on the block, moved in steps by the offset, lifted
        static void Drag(Block block, Vector3 by)
        {
            Vector3 from = block.transform.position;
            Engine.SetPointer(Camera.main.WorldToScreenPoint(from), true);
            Engine.Step();
            // Five moves of a fifth each: a drag by (0, -3s, 0) passes -0.6s, -1.2s and so on down
            // to -3s before the finger lifts.
            for (int i = 1; i <= 5; i++)
            {
                Engine.SetPointer(Camera.main.WorldToScreenPoint(from + by * (i / 5f)), true);
                Engine.Step();
            }
            Engine.SetPointer(Camera.main.WorldToScreenPoint(from + by), false);
            Engine.RunFrames(10);
        }
    }
}
