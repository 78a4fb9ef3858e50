#!/bin/sh
# Stand-in web browser (not part of the program): xdg-open runs the command that $BROWSER names with
# the address it was given. This one appends that address to the file $NR_BROWSER_LOG (default:
# browser.log in the working folder).
echo "$1" >> "${NR_BROWSER_LOG:-browser.log}"
