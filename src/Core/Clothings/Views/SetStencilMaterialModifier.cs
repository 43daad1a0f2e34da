/*
 * Gives a renderer a stencil variant of BaseMaterial from UGUI's StencilMaterial pool and rebuilds
 * it on enable, start, regained focus or a changed StencilId. Pool entries are shared and
 * reference-counted, so each Add must be balanced by a Remove; OnDisable releases the current one.
 */
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;

namespace Belterex.Catalog.Core.Clothings.Views
{
    public class SetStencilMaterialModifier : MonoBehaviour
    {
        public Material BaseMaterial;

        public ColorWriteMask StencilColorWriteMask = ColorWriteMask.All;

        public CompareFunction StencilCompareFunction = CompareFunction.Always;

        public StencilOp StencilOperation;

        private Renderer materialRenderer;

        private Material modifiedMaterial;

        [SerializeField]
        private int stencilId;

        public int StencilId
        {
            get
            {
                return this.stencilId;
            }

            set
            {
                if (value == this.stencilId)
                {
                    return;
                }

                this.stencilId = value;
                this.UpdateMaterial();
            }
        }

        protected void Awake()
        {
            // The renderer is cached once; without a Renderer component, UpdateMaterial does
            // nothing.
            this.materialRenderer = this.GetComponent<Renderer>();
        }

        protected void OnDisable()
        {
            StencilMaterial.Remove(this.modifiedMaterial);
            this.modifiedMaterial = null;
        }

        protected void OnEnable()
        {
            this.UpdateMaterial();
        }

        protected void Start()
        {
            this.UpdateMaterial();
        }

        private Material GetModifiedMaterial()
        {
            // The new material is added before the old one is removed. With unchanged settings,
            // the shared pool entry then never drops to zero references between the two calls.
            var newMaterial = StencilMaterial.Add(this.BaseMaterial, this.StencilId, this.StencilOperation, this.StencilCompareFunction, this.StencilColorWriteMask);
            StencilMaterial.Remove(this.modifiedMaterial);
            this.modifiedMaterial = newMaterial;

            return this.modifiedMaterial;
        }

        private void OnApplicationFocus(bool isFocused)
        {
            if (isFocused)
            {
                this.UpdateMaterial();
            }
        }

        [ContextMenu("Update Material")]
        private void UpdateMaterial()
        {
            if (this.materialRenderer != null)
            {
                this.materialRenderer.material = this.GetModifiedMaterial();
            }
        }
    }
}
