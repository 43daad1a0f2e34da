/*
 * Spins its object endlessly around the z axis at RotationSpeed degrees per second using a looping
 * linear DOTween tween. The tween starts in OnEnable and is killed in OnDisable without
 * completing, so a re-enable starts a fresh relative spin from the current angle.
 */
namespace Belterex.Catalog.Calsaza.ProductSelection.Views
{
    using DG.Tweening;
    using UnityEngine;

    public class RotateAround : MonoBehaviour
    {
        private Tweener tweener;

        [Tooltip("Speed of rotation (in degrees/s)")]
        public float RotationSpeed = 90f;

        protected void OnDisable()
        {
            if (this.tweener != null)
            {
                this.tweener.Kill(false);
                this.tweener = null;
            }
        }

        protected void OnEnable()
        {
            // The sign sets the direction and the duration argument receives the absolute speed.
            // For example, -90 rotates toward -360 degrees relative at 90 degrees per second, one
            // full turn every 4 s.
            var sign = Mathf.Sign(this.RotationSpeed);
            this.tweener =
                this.transform.DORotate(
                    new Vector3(0f, 0f, 360f * sign),
                    this.RotationSpeed * sign,
                    RotateMode.FastBeyond360)
                    .SetRelative()
                    .SetLoops(-1)
                    .SetEase(Ease.Linear)
                    .SetSpeedBased(true);
        }
    }
}
