/*
 * Defines the two values, List and Flex, that IPropertiesCct.CctMode can hold.
 */
namespace DeviceLayerInterface {
    public enum CctMode {
        List,
        Flex
    }
}
