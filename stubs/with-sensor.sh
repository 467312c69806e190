#!/usr/bin/env bash
# Runs a command beside the sensor stand-in (SensorStandIn.cs) on a socat pty pair, with the
# ioctl shim (ptyioctl.c) preloaded so that Mono's SerialPort can open a pty.
# The program's end of the line is $SENSOR_PORT (/tmp/msp15 unless set): type it into the sensor
# dialog as the port. Usage: stubs/with-sensor.sh COMMAND [ARGS...]
set -eu
here=$(cd "$(dirname "$0")" && pwd)
work=$(mktemp -d)
export SENSOR_PORT=${SENSOR_PORT:-/tmp/msp15}

gcc -shared -fPIC -o "$work/ptyioctl.so" "$here/ptyioctl.c" -ldl
mcs -nologo -out:"$work/SensorStandIn.exe" -r:System.Windows.Forms.dll \
  "$here/SensorStandIn.cs" "$here"/../Oblador.Sensor15/src/*.cs
export LD_PRELOAD="$work/ptyioctl.so"

socat pty,raw,echo=0,link="$SENSOR_PORT" pty,raw,echo=0,link="$work/sensor" &
socat_pid=$!; sensor_pid=
trap 'kill $socat_pid $sensor_pid 2>/dev/null || true; rm -rf "$work"' EXIT
for _ in $(seq 50); do [ -e "$work/sensor" ] && break; sleep 0.1; done
mono "$work/SensorStandIn.exe" "$work/sensor" &
sensor_pid=$!

"$@"
