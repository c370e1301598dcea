#!/usr/bin/env bash
# Builds every part in MultiOne.sln and runs the tests under Mono; prints "N passed, N failed".
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
# Mono draws the visual-style renderers (ComboBoxRenderer ...) the program uses only with its GTK theme engine.
export MONO_VISUAL_STYLES=gtkplus
dotnet build MultiOne.sln -nologo -v q
# The feature plug-ins go beside MultiOne.exe, where FeaturePluginLoader looks for Feature*.dll.
for plugin in */bin/Debug/Feature*.dll; do
	case "$plugin" in MultiOne/*) ;; *) cp -u "$plugin" MultiOne/bin/Debug/ ;; esac
done
# The ZigBee stand-in dongle goes where PluginManager loads plug-ins, so a run of the program reaches it.
mkdir -p MultiOne/bin/Debug/Plugins && cp -u stubs/ZigbeeDongle/bin/Debug/ZigbeeDongle.dll MultiOne/bin/Debug/Plugins/
# The native stand-ins (licence library, NFC reader, user32) go beside the assemblies that load them.
for dir in tests/MultiOne.Tests/bin/Debug MultiOne/bin/Debug; do
	gcc -shared -fPIC -o "$dir/libPrivilegesWin32.so" stubs/PrivilegesWin32/PrivilegesWin32.c
	gcc -shared -fPIC -o "$dir/libNfcNativeApi.so" stubs/NfcNativeApi/NfcNativeApi.c
	gcc -shared -fPIC -o "$dir/libuser32.so" stubs/User32/User32.c -l:libX11.so.6 -l:libgdiplus.so.0
	cp stubs/NfcNativeApi/NfcNativeApi.tag "$dir/"
done
runner=$(ls "${NUGET_PACKAGES:-$HOME/.nuget/packages}"/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
results=tests/MultiOne.Tests/bin/Debug/results.xml
status=0
xvfb-run -a mono "$runner" tests/MultiOne.Tests/bin/Debug/MultiOne.Tests.dll -noshadow -xml "$results" || status=$?
passed=$(grep -o 'passed="[0-9]*"' "$results" | head -1 | tr -dc 0-9)
failed=$(grep -o 'failed="[0-9]*"' "$results" | head -1 | tr -dc 0-9)
echo "${passed:-0} passed, ${failed:-0} failed"
exit $status
