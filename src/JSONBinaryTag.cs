/*
 * Ten tag values, numbered 1 through 10, that tell apart JSON node and value kinds.
 */
using System;

public enum JSONBinaryTag
{
    Array = 1,
    Class = 2,
    Value = 3,
    IntValue = 4,
    DoubleValue = 5,
    BoolValue = 6,
    FloatValue = 7,
    LongValue = 8,
    String = 9,
    Number = 10,
}
