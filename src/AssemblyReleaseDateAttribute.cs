/*
 * Assembly-level attribute holding a release-date string passed to its constructor and returned
 * unchanged by ReleaseDate.
 */
using System;

[AttributeUsage(AttributeTargets.Assembly)]
// ReSharper disable once CheckNamespace
public sealed class AssemblyReleaseDateAttribute : Attribute
{
    private readonly string _value;

    public AssemblyReleaseDateAttribute(string value)
    {
        _value = value;
    }

    public string ReleaseDate => _value;
}
