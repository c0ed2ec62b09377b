/*
 * Three scopes: application, application and assembly, or assembly.
 */
using System.Reflection;

namespace ZendeRel.Utils
{
    public enum SettingsScope
    {
        Application,
        AppAndAssembly,
        Assembly
    }
}
