/*
 * Plain pairing of an enemy id with a room number.
 */
namespace Veltafen
{
    public class EnemyRoom
    {
        public string Enemy { get; set; }
        public int Room { get; set; }
    }
}
