/*
 * Checks that window positions held by the PositionManager singleton are written by Serialize and
 * read back when CreateInstance runs again on the same folder. A fresh random temp folder keeps
 * files from earlier runs out.
 */
using System.IO;
using DesktopiCalendar.Core;
using Xunit;

namespace DesktopiCalendar.Tests
{
    public class PositionManagerTests
    {
        [Fact]
        public void WindowCoordinatesSurviveSerializeAndNewInstance()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(dir);
            PositionManager.CreateInstance(dir);
            // The object GetWindow returns is the stored one, so setting its Coordinate is enough
            // for Serialize to write it.
            PositionManager.WindowPos pos = PositionManager.Instance.GetWindow("Calendar", new PositionManager.WindowPos());
            pos.Coordinate.X = 120;
            pos.Coordinate.Y = 45.5;
            PositionManager.Instance.GetWindow("Events", new PositionManager.WindowPos()).Coordinate.X = 7;
            PositionManager.Serialize();

            PositionManager.CreateInstance(dir);

            Assert.Equal(120, PositionManager.Instance.GetWindow("Calendar").Coordinate.X);
            Assert.Equal(45.5, PositionManager.Instance.GetWindow("Calendar").Coordinate.Y);
            Assert.Equal(7, PositionManager.Instance.GetWindow("Events").Coordinate.X);
            // Motto was never stored, and without a default GetWindow returns null for it.
            Assert.Null(PositionManager.Instance.GetWindow("Motto"));
        }
    }
}
