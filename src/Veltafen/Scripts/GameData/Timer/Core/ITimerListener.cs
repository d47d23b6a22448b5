/*
 * Listener contract with separate callbacks for per-second and per-minute timer updates.
 */
using Veltafen.DataResources;
namespace Veltafen
{
    public interface ITimerListener
    {
        void UpdateTimerSeconds();
        void UpdateTimerMinutes();
    }
}
