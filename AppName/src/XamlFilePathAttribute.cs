using System;

namespace AppName
{
    /// <summary>
    /// The XAML file as a hand-written part of a page names it, where it stood in the original folders.
    /// The part that the build generates carries Xamarin.Forms' own attribute with the file as built;
    /// inside namespace AppName this one is found first, so the two do not clash.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    sealed class XamlFilePathAttribute : Attribute
    {
        public XamlFilePathAttribute(string filePath) { }
    }
}
