/*
 * Enums for phases and levels, plus a struct pairing a phase with any payload.
 */
using System;

enum Phase
{
    DIPSWITCH_RECORD,
    BLOWER_CONFIGURATION,
    QUEUED_OBJECT_2,
    QUEUED_OBJECT_3
};

enum Level
{
    RESPONSE = 1,
    COMMAND = 2
};

struct PhaseRecord
{
    public Phase Phase;
    public Object Payload;
}
