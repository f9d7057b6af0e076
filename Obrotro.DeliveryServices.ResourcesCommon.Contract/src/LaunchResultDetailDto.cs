using System;

namespace Obrotro.DeliveryServices.ResourcesCommon.Contract.DataTransferObjects
{
    /// <summary>
    /// Details associated with a launch status. It carries no data of its own, so two details of
    /// the same type are equal, and they hash alike as LaunchResultDto requires.
    /// </summary>
    [Serializable]
    public class LaunchResultDetailDto
    {
        public override bool Equals(object obj)
        {
            return obj != null && obj.GetType() == GetType();
        }

        public override int GetHashCode()
        {
            return GetType().GetHashCode();
        }
    }
}
