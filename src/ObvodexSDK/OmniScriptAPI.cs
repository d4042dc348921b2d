/*
 * Declares an empty Exception subclass that adds no members or constructors.
 */
using System;

namespace Obvodex.OmniScript
{
public class RemoteObvodexException : Exception {

}
}
