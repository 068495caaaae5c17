#!/usr/bin/env bash
# Writes the program's settings file (LBSettings) so that the tracker config is found through it:
# PT3ConfigPath names cnfgtool.ini (databases, 127.0.0.1) and PT4ConfigPath pt4.ini (current player),
# both beside this file. The settings folder and file names are hidden strings (13566, 13734): with
# the placeholders the file is "<ApplicationData>#13566#13734", ApplicationData being
# $XDG_CONFIG_HOME or ~/.config under Mono.
set -euo pipefail
here="$(cd "$(dirname "$0")" && pwd)"
config="${XDG_CONFIG_HOME:-$HOME/.config}"
mkdir -p "$config#13566"
cat > "$config#13566#13734" <<XML
<?xml version="1.0" encoding="utf-8"?>
<LBSettings>
  <PT3ConfigPath>$here/cnfgtool.ini</PT3ConfigPath>
  <PT4ConfigPath>$here/pt4.ini</PT4ConfigPath>
</LBSettings>
XML
