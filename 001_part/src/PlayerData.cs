/*
 * Declares an empty class with no fields, methods or base type.
 */
using tellalix.protocol;

public class PlayerData {
}
