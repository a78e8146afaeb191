#!/bin/sh
# Starts the CUPS scheduler and adds a cups-pdf queue named PDF as the default printer, so that
# System.Drawing.Printing (through libcups under Mono) has a printer and every print job lands as
# a PDF file in the folder named by "Out" in /etc/cups/cups-pdf.conf (${HOME}/PDF of the job's user).
# Needs the packages cups and printer-driver-cups-pdf; safe to run again.
set -e

if ! lpstat -r 2>/dev/null | grep -q "is running"; then
    cupsd
    # wait until the scheduler answers
    i=0
    while ! lpstat -r 2>/dev/null | grep -q "is running"; do
        i=$((i + 1))
        if [ "$i" -gt 50 ]; then
            echo "cups-setup: cupsd did not start" >&2
            exit 1
        fi
        sleep 0.2
    done
fi

# the model name as lpinfo lists it, e.g. lsb/usr/cups-pdf/CUPS-PDF_noopt.ppd
PPD=$(lpinfo -m 2>/dev/null | grep "CUPS-PDF_noopt" | head -n 1 | cut -d' ' -f1)
if [ -z "$PPD" ]; then
    PPD=$(lpinfo -m 2>/dev/null | grep -i "cups-pdf" | head -n 1 | cut -d' ' -f1)
fi

if ! lpstat -p PDF >/dev/null 2>&1; then
    lpadmin -p PDF -v cups-pdf:/ -m "$PPD" -E 2>&1 | grep -v "drivers are deprecated" || true
fi
cupsenable PDF
cupsaccept PDF
lpadmin -d PDF
lpstat -p PDF -d
