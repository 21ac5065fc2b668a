/*
 * Getter-only view of a ThemeProfile source, string tags, StatePair items and thirteen boolean
 * states. Tags and Items are typed as List, so a caller holding one can add or remove entries
 * unless the implementer hands out a copy.
 */
namespace DalraVel
{
    public interface IFeatureFlags
    {

        ThemeProfile Source { get; }
        System.Collections.Generic.List<string> Tags { get; }
        System.Collections.Generic.List<StatePair> Items { get; }
        bool IsActive { get; }
        bool IsEditable { get; }
        bool IsRequired { get; }
        bool IsCollapsed { get; }
        bool IsExpanded { get; }
        bool IsPinned { get; }
        bool IsLocked { get; }
        bool IsHidden { get; }
        bool IsDirty { get; }
        bool IsReadOnly { get; }
        bool IsDefault { get; }
        bool IsSealed { get; }
        bool IsPublished { get; }
    
    }
}
