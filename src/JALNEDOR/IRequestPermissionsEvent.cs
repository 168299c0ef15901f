using System.Collections.Generic;

namespace JALNEDOR
{
    /// <summary>
    /// Told the outcome of RuntimePermissions.RequestPermissions.
    /// </summary>
    public interface IRequestPermissionsEvent
    {
        void Success(List<Permission> permissions);
        void Failure(List<Permission> permissions);
    }
}
