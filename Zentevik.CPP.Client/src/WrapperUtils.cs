/*
 * Declares WrapperUtils, an empty class with no members.
 */
namespace Zentevik.CPP.Client
{
  class WrapperUtils
  {
  }
}
