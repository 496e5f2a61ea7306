/*
 * Holds the hotfix version as five ints on a single shared instance and also exposes them as a
 * static list in main, sub, patch, build, date order.
 */
using JetBrains.Annotations;
using System.Collections.Generic;

public class HotfixSCVersion {
    public int main = 1;
    public int sub = 1;
    public int patch = 24;
    public int build = 9;
    public int date = 219;

    [NotNull]
    public static HotfixSCVersion instance = new HotfixSCVersion();

    /// <summary>
    /// This line must stay below instance, because static fields initialise in declaration order
    /// and instance would still be null here. The list copies the values once, so later edits to
    /// instance do not appear in it.
    /// </summary>
    public static List<int> version = new List<int>() { instance.main, instance.sub, instance.patch, instance.build, instance.date };
}
