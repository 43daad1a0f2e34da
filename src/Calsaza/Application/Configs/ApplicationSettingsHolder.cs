/*
 * Scene component holding DesignerModule.Settings in a public field.
 */
namespace Belterex.Catalog.Calsaza.Application.Configs
{
#region Using Directives

using UnityEngine;
using Belterex.Catalog.Calsaza.Designer.Configs;

#endregion

    public class ApplicationSettingsHolder : MonoBehaviour
    {
    #region Fields

        public DesignerModule.Settings DesignerSettings;

    #endregion
    }
}
