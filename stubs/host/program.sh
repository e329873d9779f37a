#!/bin/sh
# Stands in for the Windows programs the program starts (calc.exe, explorer.exe, iexplore.exe) and
# for the host's mail handler, which Mono reaches only through a program named like the address
# ("mailto:", "mailto:support@vendor.example"): the build copies it under each name into host/.
# It only records that it was started, as one line "NAME ARGS" appended to $WINAPI_LOG (stderr
# when unset).
line="$(basename "$0")"
if [ $# -gt 0 ]; then
    line="$line $*"
fi
if [ -n "$WINAPI_LOG" ]; then
    printf '%s\n' "$line" >> "$WINAPI_LOG"
else
    printf '%s\n' "$line" >&2
fi
